using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests : SceneTest
{
	[Fact]
	public void Crash_FailsTheRaceWithThePropsMessage()
	{
		RaceScene scene = RaceScene.Author();
		scene.Load();
		BikePlayer bike = scene.Get<BikePlayer>();

		bike.gameObject.SendMessage("OnCollisionEnter", new Collision(scene.Get<Collider>("Rock")));

		Assert.True(BikeRaceLogic.Instance.IsFailed);
		Assert.Equal("You hit a rock!", BikeRaceLogic.Instance.FailMessage);
	}
}
