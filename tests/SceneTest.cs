/*
 * Base for the scene tests: it clears the shared static state and authors the race scene, and
 * gives helpers that send an equip event, deliver a collision message and capture console output.
 * Parallel runs are turned off because that state is global.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test authors the example's race scene anew, starts from empty saved state and leaves no scene behind.
public class SceneTest : IDisposable
{
	protected readonly RaceScene scene;

	protected SceneTest()
	{
		Host.Unload();
		PlayerPrefs.DeleteAll();
		Social.Scores.Clear();
		Social.Progress.Clear();
		UnityEngine.Debug.isDebugBuild = true;
		scene = RaceScene.Author();
	}

	public void Dispose()
	{
		Host.Unload();
	}

	protected static void Equip(BXPItem item)
	{
		var e = ObjectPoolManager.GetObject<EquippedItemEvent>();
		e.Item = item;
		Singleton<EventSystem>.Instance.SendEvent(e);
	}

	protected static void Hit(Component bike, Component other, string message = "OnCollisionEnter")
	{
		bike.gameObject.SendMessage(message, new Collision(other.GetComponent<Collider>()));
	}

	protected static string Output(Action action)
	{
		var output = new StringWriter();
		TextWriter before = Console.Out;
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			// Restored even when the action throws, so later tests do not write into this buffer.
			Console.SetOut(before);
		}
		return output.ToString();
	}
}
