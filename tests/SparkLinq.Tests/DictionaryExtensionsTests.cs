using System.Collections.Generic;
using SparkLinq;
using Xunit;

public class DictionaryExtensionsTests
{
    private static Dictionary<string, int> Ages()
    {
        return new Dictionary<string, int> { { "Ann", 31 }, { "Bob", 17 }, { "Cy", 45 } };
    }

    [Fact]
    public void QueriesWithKeyAndValue()
    {
        IDictionary<string, int> ages = Ages();
        Assert.Equal(2, ages.Count((name, age) => age >= 18));
        Assert.Equal(new KeyValuePair<string, int>("Bob", 17), ages.Find((name, age) => age < 18));
        Assert.Equal("Cy", ages.FindKey((name, age) => age > 40));
        Assert.Equal(31, ages.FindValue((name, age) => name == "Ann"));
        Assert.Equal(new Dictionary<string, int> { { "Ann", 31 }, { "Cy", 45 } }, ages.FindAll((name, age) => age >= 18));
        Assert.Equal(new List<string> { "Ann", "Cy" }, ages.FindAllKeys((name, age) => age >= 18));
        Assert.Equal(new List<int> { 31, 45 }, ages.FindAllValues((name, age) => age >= 18));
    }

    [Fact]
    public void LooksAKeyUpByItsValue()
    {
        var ages = Ages();
        Assert.Equal("Bob", ages.GetKey(17));
        string name;
        Assert.True(ages.TryGetKey(45, out name));
        Assert.Equal("Cy", name);
        var nicknames = new Dictionary<string, string> { { "Ann", null }, { "Bob", "Bobby" } };
        Assert.Equal("Bob", nicknames.GetKey("Bobby"));
        Assert.True(nicknames.TryGetKey("Bobby", out name));
        Assert.Equal("Bob", name);
    }

    [Fact]
    public void NoMatchingValueGivesFalseAndDefault()
    {
        var ages = Ages();
        Assert.Null(ages.GetKey(99));
        string name;
        Assert.False(ages.TryGetKey(99, out name));
        Assert.Null(name);
    }

    [Fact]
    public void FiltersInPlace()
    {
        var ages = Ages();
        Assert.Same(ages, ages.Where((name, age) => age >= 18));
        Assert.Equal(new[] { "Ann", "Cy" }, ages.Keys);
        Assert.Same(ages, ages.RemoveAll((name, age) => name == "Ann"));
        Assert.Equal(new[] { "Cy" }, ages.Keys);
    }

    [Fact]
    public void ProjectsAndConverts()
    {
        var ages = Ages();
        Assert.Equal(new List<string> { "Ann31", "Bob17", "Cy45" }, ages.Select((name, age) => name + age));
        Assert.Equal("Bob", ages.Select((name, age) => age, (name, age) => name)[17]);
        var copy = ages.ToDictionary();
        Assert.NotSame(ages, copy);
        Assert.Equal(ages, copy);
        Assert.Equal(34, ages.ToDictionary((name, age) => name.ToUpper(), (name, age) => age + 3)["ANN"]);
        Assert.Equal(new KeyValuePair<string, int>("Cy", 45), ages.ToArray()[2]);
        Assert.Equal(new KeyValuePair<string, int>("Bob", 17), ages.ToList()[1]);
    }
}
