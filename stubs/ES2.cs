// Stands in for Easy Save 2, an asset-store plug-in: keeps each int array under its tag, in a file of the working folder.
using System;
using System.IO;
using System.Linq;

public static class ES2
{
	public static bool Exists(string tag)
	{
		return File.Exists(tag+".es2");
	}

	public static void Save(int[] data,string tag)
	{
		File.WriteAllText(tag+".es2",string.Join(",",data));
	}

	public static T[] LoadArray<T>(string tag)
	{
		return File.ReadAllText(tag+".es2").Split(',').Select(s=>(T)Convert.ChangeType(s,typeof(T))).ToArray();
	}
}
