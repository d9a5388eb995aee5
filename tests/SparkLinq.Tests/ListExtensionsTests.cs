using System;
using System.Collections.Generic;
using SparkLinq;
using Xunit;

public class ListExtensionsTests
{
    [Fact]
    public void QueriesWithPredicate()
    {
        var list = new List<int> { 1, 2, 3, 4 };
        Assert.True(list.All(x => x > 0));
        Assert.False(list.Any(x => x > 4));
        Assert.Equal(2, list.Count(x => x % 2 == 0));
        Assert.Equal(1, list.First());
        Assert.Equal(3, list.First(x => x > 2));
        Assert.Equal(4, list.Last());
        Assert.Equal(3, list.Last(x => x < 4));
    }

    [Fact]
    public void EmptyOrNoMatchGivesDefault()
    {
        var empty = new List<string>();
        Assert.Null(empty.First());
        Assert.Null(empty.Last());
        Assert.Null(new List<string> { "a" }.First(x => x == "b"));
        Assert.Null(new List<string> { "a" }.Last(x => x == "b"));
        Assert.Equal(0, new List<int>().Max(x => x));
        Assert.Equal(0, new List<int>().Min(x => x));
        Assert.Null(empty.MaxElement(x => x.Length));
        Assert.Null(empty.MinElement(x => x.Length));
        Assert.Null(empty.PickRandom());
        Assert.Null(empty.PickWeightedRandom(x => 1f));
    }

    [Fact]
    public void ProjectsAndConverts()
    {
        var list = new List<int> { 1, 2, 3 };
        Assert.Equal(new List<int> { 2, 4, 6 }, list.Select(x => x * 2));
        Assert.Equal(new List<int> { 1, 3, 5 }, list.Select((x, i) => x + i));
        Assert.Equal(new List<string> { "1", "2", "3" }, ListExtensions.ConvertAll(list, (int x) => x.ToString()));
        var objects = new List<object> { "a", 1, "b" };
        Assert.Equal(new List<object> { "a", 1, "b" }, ListExtensions.Cast<object>(objects));
        Assert.Equal(new List<string> { "a", "b" }, ListExtensions.OfType<string>(objects));
        var copy = list.Copy();
        copy.Add(4);
        Assert.Equal(3, list.Count);
        Assert.NotSame(list, list.ToList());
        Assert.Equal(list, list.ToList());
        var dictionary = list.ToDictionary(x => x, x => x * 10);
        Assert.Equal(20, dictionary[2]);
    }

    [Fact]
    public void WhereRemovesInPlace()
    {
        var list = new List<int> { 1, 2, 3, 4 };
        Assert.Same(list, list.Where(x => x % 2 == 0));
        Assert.Equal(new List<int> { 2, 4 }, list);
    }

    [Fact]
    public void SetOperationsChangeTheFirstList()
    {
        var first = new List<int> { 1, 2, 2, 3 };
        Assert.Same(first, first.Concat(new List<int> { 4 }));
        Assert.Equal(new List<int> { 1, 2, 2, 3, 4 }, first);
        Assert.Equal(new List<int> { 1, 3, 4 }, first.Except(new List<int> { 2 }));
        Assert.Equal(new List<int> { 1, 4 }, new List<int> { 1, 2, 4 }.Intersect(new List<int> { 4, 1 }));
        Assert.Equal(new List<int> { 1, 2, 3 }, new List<int> { 1, 2 }.Union(new List<int> { 2, 3 }));
        Assert.Equal(new List<string> { null }, new List<string> { null, "a" }.Except(new List<string> { "a" }));
        Assert.Equal(new List<string> { null }, new List<string> { null, "a" }.Intersect(new List<string> { null }));
        Assert.Equal(new List<string> { null, "a" }, new List<string> { null }.Union(new List<string> { "a" }));
    }

    [Fact]
    public void SetOperationsUseTheComparer()
    {
        Func<string, string, bool> ignoreCase = (left, right) => string.Equals(left, right, StringComparison.OrdinalIgnoreCase);
        Assert.Equal(new List<string> { "b" }, new List<string> { "a", "b", "A" }.Except(new List<string> { "A" }, ignoreCase));
        Assert.Equal(new List<string> { "a" }, new List<string> { "a", "b" }.Intersect(new List<string> { "A" }, ignoreCase));
        Assert.Equal(new List<string> { "a", "c" }, new List<string> { "a" }.Union(new List<string> { "A", "c" }, ignoreCase));
    }

    [Fact]
    public void Aggregates()
    {
        var list = new List<string> { "bb", "a", "ccc" };
        Assert.Equal(6, list.Sum(x => x.Length));
        Assert.Equal(6L, list.Sum(x => (long)x.Length));
        Assert.Equal(3f, list.Sum(x => x.Length * 0.5f));
        Assert.Equal(3.0, list.Sum(x => x.Length * 0.5));
        Assert.Equal(6m, list.Sum(x => (decimal)x.Length));
        Assert.Equal(3, list.Max(x => x.Length));
        Assert.Equal(1, list.Min(x => x.Length));
        Assert.Equal("ccc", list.MaxElement(x => x.Length));
        Assert.Equal("a", list.MinElement(x => x.Length));
    }

    [Fact]
    public void OrdersInPlace()
    {
        var list = new List<int> { 3, 1, 2 };
        Assert.Same(list, list.OrderAscending());
        Assert.Equal(new List<int> { 1, 2, 3 }, list);
        Assert.Equal(new List<int> { 3, 2, 1 }, list.OrderDescending());
        Assert.Equal(new List<int> { 1, 2, 3 }, list.OrderBy(x => x));
        Assert.Equal(new List<int> { 3, 2, 1 }, list.OrderByDescending(x => x));
        Assert.Equal(new List<int> { 1, 2, 3 }, list.OrderBy(Comparer<int>.Create((left, right) => left.CompareTo(right))));
        Assert.Equal(new List<int> { 3, 2, 1 }, ListExtensions.Reverse(list));
    }

    [Fact]
    public void OrderByKeysBreaksTiesWithTheNextKeyAndItsFlag()
    {
        var list = new List<(int A, int B, int C)> { (1, 1, 1), (2, 1, 1), (1, 2, 1), (1, 2, 2) };
        list.OrderBy(x => x.A, false, x => x.B, true);
        Assert.Equal((2, 1, 1), list[0]);
        Assert.Equal((1, 1, 1), list[1]);
        list.OrderBy(x => x.A, true, x => x.B, false, x => x.C, false);
        Assert.Equal(new List<(int, int, int)> { (1, 2, 2), (1, 2, 1), (1, 1, 1), (2, 1, 1) }, list);
        list.OrderBy(x => x.A, true, x => x.B, true, x => x.C, true);
        Assert.Equal(new List<(int, int, int)> { (1, 1, 1), (1, 2, 1), (1, 2, 2), (2, 1, 1) }, list);
    }

    [Fact]
    public void PicksAndShufflesAtRandom()
    {
        var list = new List<int> { 1, 2, 3, 4, 5 };
        Assert.Contains(list.PickRandom(), list);
        Assert.Equal(3, list.PickWeightedRandom(x => x == 3 ? 1f : 0f));
        var shuffled = list.Copy().Shuffle();
        shuffled.Sort();
        Assert.Equal(list, shuffled);
    }

    [Fact]
    public void ForEachActsOnEachItem()
    {
        var list = new List<int> { 1, 2, 3 };
        var sum = 0;
        Assert.Same(list, ListExtensions.ForEach(list, x => sum += x));
        Assert.Equal(6, sum);
    }
}
