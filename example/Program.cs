using System;
using System.Collections.Generic;
using SparkLinq;

public static class Program
{
    public static void Main()
    {
        var scores = new List<int> { 7, 3, 9, 1, 5 };
        Console.WriteLine("List sum: " + scores.Sum(x => x));
        Console.WriteLine("List first above 4: " + scores.First(x => x > 4));
        Console.WriteLine("List ordered: " + string.Join(", ", scores.Copy().OrderAscending()));
        Console.WriteLine("List random pick: " + scores.PickRandom());

        var names = new[] { "hi", "hello", "howdy" };
        Console.WriteLine("Array longest: " + names.MaxElement(x => x.Length));
        Console.WriteLine("Array starting with 'ho': " + string.Join(", ", names.Where(x => x.StartsWith("ho"))));

        var ages = new Dictionary<string, int> { { "Ann", 31 }, { "Bob", 17 }, { "Cy", 45 } };
        Console.WriteLine("Dictionary adults: " + string.Join(", ", ages.FindAllKeys((name, age) => age >= 18)));
        Console.WriteLine("Dictionary key of 17: " + ages.GetKey(17));

        var tags = new HashSet<string> { "red", "green", "blue" };
        Console.WriteLine("HashSet as array: " + string.Join(", ", tags.ToArray()));
    }
}
