using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from empty saved state and leaves no scene behind.
public class SceneTest : IDisposable
{
	protected SceneTest()
	{
		Host.Unload();
		PlayerPrefs.DeleteAll();
		Social.Scores.Clear();
		Social.Progress.Clear();
		Debug.isDebugBuild = true;
	}

	public void Dispose()
	{
		Host.Unload();
		Application.isPlaying = false;
	}

	protected static string Console(Action action)
	{
		var output = new StringWriter();
		TextWriter before = System.Console.Out;
		System.Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			System.Console.SetOut(before);
		}
		return output.ToString();
	}
}
