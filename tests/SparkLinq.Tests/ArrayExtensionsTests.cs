using System;
using System.Collections.Generic;
using SparkLinq;
using Xunit;

public class ArrayExtensionsTests
{
    [Fact]
    public void QueriesWithPredicate()
    {
        var array = new[] { 1, 2, 3, 4 };
        Assert.True(array.All(x => x > 0));
        Assert.False(array.Any(x => x > 4));
        Assert.Equal(2, array.Count(x => x % 2 == 0));
        Assert.True(array.Exists(x => x == 3));
        Assert.Equal(2, array.Find(x => x > 1));
        Assert.Equal(new[] { 3, 4 }, array.FindAll(x => x > 2));
        Assert.Equal(2, array.FindIndex(x => x == 3));
        Assert.Equal(1, array.First());
        Assert.Equal(3, array.First(x => x > 2));
        Assert.Equal(4, array.Last());
        Assert.Equal(3, array.Last(x => x < 4));
    }

    [Fact]
    public void EmptyOrNoMatchGivesDefault()
    {
        var empty = new string[0];
        Assert.Null(empty.First());
        Assert.Null(empty.Last());
        Assert.Null(new[] { "a" }.First(x => x == "b"));
        Assert.Null(new[] { "a" }.Last(x => x == "b"));
        Assert.Equal(0, new int[0].Max(x => x));
        Assert.Equal(0, new int[0].Min(x => x));
        Assert.Null(empty.MaxElement(x => x.Length));
        Assert.Null(empty.MinElement(x => x.Length));
        Assert.Null(empty.PickRandom());
        Assert.Null(empty.PickWeightedRandom(x => 1f));
    }

    [Fact]
    public void ProjectsAndConverts()
    {
        var array = new[] { 1, 2, 3 };
        Assert.Equal(new[] { 2, 4, 6 }, array.Select(x => x * 2));
        Assert.Equal(new[] { 1, 3, 5 }, array.Select((x, i) => x + i));
        Assert.Equal(new[] { "1", "2", "3" }, array.ConvertAll(x => x.ToString()));
        var objects = new object[] { "a", 1, "b" };
        Assert.Equal(new object[] { "a", 1, "b" }, ArrayExtensions.Cast<object>(objects));
        Assert.Equal(new[] { "a", "b" }, ArrayExtensions.OfType<string>(objects));
        Assert.NotSame(array, array.Copy());
        Assert.Equal(array, array.Copy());
        Assert.NotSame(array, array.ToArray());
        Assert.Equal(array, array.ToArray());
        Assert.Equal(new List<int> { 1, 2, 3 }, array.ToList());
        Assert.Equal(20, array.ToDictionary(x => x, x => x * 10)[2]);
    }

    [Fact]
    public void WhereReturnsANewArray()
    {
        var array = new[] { 1, 2, 3, 4 };
        Assert.Equal(new[] { 2, 4 }, array.Where(x => x % 2 == 0));
        Assert.Equal(new[] { 1, 2, 3, 4 }, array);
    }

    [Fact]
    public void SetOperationsReturnNewArrays()
    {
        var first = new[] { 1, 2, 3 };
        var second = new[] { 3, 4 };
        Assert.Equal(new[] { 1, 2, 3, 3, 4 }, first.Concat(second));
        Assert.Equal(new[] { 1, 2 }, first.Except(second));
        Assert.Equal(new[] { 3 }, first.Intersect(second));
        Assert.Equal(new[] { 1, 2, 3, 4 }, first.Union(second));
        Assert.Equal(new[] { 1, 2, 3 }, first);
        var words = new[] { null, "a" };
        Assert.Equal(new string[] { null }, words.Except(new[] { "a" }));
        Assert.Equal(new string[] { null }, words.Intersect(new string[] { null }));
        Assert.Equal(new[] { null, "a", "b" }, words.Union(new[] { "b" }));
    }

    [Fact]
    public void SetOperationsUseTheComparer()
    {
        Func<string, string, bool> ignoreCase = (left, right) => string.Equals(left, right, StringComparison.OrdinalIgnoreCase);
        var first = new[] { "a", "b" };
        var second = new[] { "B", "c" };
        Assert.Equal(new[] { "a" }, first.Except(second, ignoreCase));
        Assert.Equal(new[] { "b" }, first.Intersect(second, ignoreCase));
        Assert.Equal(new[] { "a", "b", "c" }, first.Union(second, ignoreCase));
    }

    [Fact]
    public void Aggregates()
    {
        var array = new[] { "bb", "a", "ccc" };
        Assert.Equal(6, array.Sum(x => x.Length));
        Assert.Equal(6L, array.Sum(x => (long)x.Length));
        Assert.Equal(3f, array.Sum(x => x.Length * 0.5f));
        Assert.Equal(3.0, array.Sum(x => x.Length * 0.5));
        Assert.Equal(6m, array.Sum(x => (decimal)x.Length));
        Assert.Equal(3, array.Max(x => x.Length));
        Assert.Equal(1, array.Min(x => x.Length));
        Assert.Equal("ccc", array.MaxElement(x => x.Length));
        Assert.Equal("a", array.MinElement(x => x.Length));
    }

    [Fact]
    public void OrdersInPlace()
    {
        var array = new[] { 3, 1, 2 };
        Assert.Same(array, array.OrderAscending());
        Assert.Equal(new[] { 1, 2, 3 }, array);
        Assert.Equal(new[] { 3, 2, 1 }, array.OrderDescending());
        Assert.Equal(new[] { 1, 2, 3 }, array.OrderBy(x => x));
        Assert.Equal(new[] { 3, 2, 1 }, array.OrderByDescending(x => x));
        Assert.Equal(new[] { 1, 2, 3 }, array.OrderBy(Comparer<int>.Create((left, right) => left.CompareTo(right))));
        Assert.Equal(new[] { 3, 2, 1 }, array.Reverse());
    }

    [Fact]
    public void OrderByKeysBreaksTiesWithTheNextKeyAndItsFlag()
    {
        var array = new[] { (A: 1, B: 1, C: 1), (A: 2, B: 1, C: 1), (A: 1, B: 2, C: 1), (A: 1, B: 2, C: 2) };
        array.OrderBy(x => x.A, false, x => x.B, true);
        Assert.Equal((2, 1, 1), array[0]);
        Assert.Equal((1, 1, 1), array[1]);
        array.OrderBy(x => x.A, true, x => x.B, false, x => x.C, false);
        Assert.Equal(new[] { (1, 2, 2), (1, 2, 1), (1, 1, 1), (2, 1, 1) }, array);
        array.OrderBy(x => x.A, true, x => x.B, true, x => x.C, true);
        Assert.Equal(new[] { (1, 1, 1), (1, 2, 1), (1, 2, 2), (2, 1, 1) }, array);
    }

    [Fact]
    public void PicksAndShufflesAtRandom()
    {
        var array = new[] { 1, 2, 3, 4, 5 };
        Assert.Contains(array.PickRandom(), array);
        Assert.Equal(3, array.PickWeightedRandom(x => x == 3 ? 1f : 0f));
        var shuffled = array.Copy().Shuffle();
        Array.Sort(shuffled);
        Assert.Equal(array, shuffled);
    }

    [Fact]
    public void ForEachActsOnEachItem()
    {
        var array = new[] { 1, 2, 3 };
        var sum = 0;
        Assert.Same(array, array.ForEach(x => sum += x));
        Assert.Equal(6, sum);
    }
}
