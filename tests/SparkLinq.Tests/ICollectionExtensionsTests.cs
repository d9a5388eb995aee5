using System;
using System.Collections.Generic;
using SparkLinq;
using Xunit;

public class ICollectionExtensionsTests
{
    [Fact]
    public void Converts()
    {
        var tags = new HashSet<string> { "red", "green" };
        Assert.Equal(new[] { "red", "green" }, tags.ToArray());
        Assert.Equal(new List<string> { "red", "green" }, tags.ToList());
        Assert.Equal(5, tags.ToDictionary(x => x, x => x.Length)["green"]);
    }

    [Fact]
    public void ToDictionaryWithDuplicateKeyThrows()
    {
        var tags = new HashSet<string> { "red", "tan" };
        Assert.Throws<ArgumentException>(() => tags.ToDictionary(x => x.Length, x => x));
    }
}
