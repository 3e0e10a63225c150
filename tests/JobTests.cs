/*
 * Tests the main jobs of the bike race scripts on a freshly authored scene: the pooled event bus,
 * per-level saved progress and ratings, achievement and leaderboard reports, the rider's animation
 * and outfit, the spawn point, the bike's lean and crash handling, checkpoints, UI visibility,
 * message sending and sprite order. Each test inherits SceneTest, so it begins with no scene
 * loaded, empty PlayerPrefs and Social records and a debug build, and most call scene.Load before
 * using loaded components. Results are read from the Social stub's dictionaries, the Animation
 * stub's states and captured console output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class JobTests : SceneTest
{
	[Fact]
	public void EventBus_CallsListenersInOrderAndPoolsTheEvent()
	{
		var bus = new EventSystem();
		var heard = new List<string>();
		// Held in a variable so RemoveListener later gets the same delegate that was added.
		EventSystem.EventDelegate<AchievementEvent> first = e => heard.Add("first " + e.AchievementId);
		bus.AddListener(first);
		bus.AddListener<AchievementEvent>(e => heard.Add("second"));
		var sent = ObjectPoolManager.GetObject<AchievementEvent>();
		sent.AchievementId = "a";
		sent.Completed = sent.ShouldDisplayNotification = true;
		bus.SendEvent(sent);
		bus.RemoveListener(first);
		// With the first listener gone, only the second one hears this event, which gives the
		// third entry, "second", in the expected list.
		bus.SendEvent(ObjectPoolManager.GetObject<AchievementEvent>());

		Assert.Equal(new[] { "first a", "second", "second" }, heard);
		// Asking the pool for the same type again returns the sent instance, so SendEvent is
		// expected to return events to the pool with their fields back at defaults, as the next
		// two asserts check.
		Assert.Same(sent, ObjectPoolManager.GetObject<AchievementEvent>());
		Assert.Null(sent.AchievementId);
		Assert.False(sent.Completed || sent.ShouldDisplayNotification);
		// A null event is expected to be reported on the console rather than thrown.
		Assert.Contains("Invalid event argument: null", Output(() => bus.SendEvent(null)));
	}

	[Fact]
	public void LevelProgress_IsKeptPerLevelIdAndRated()
	{
		LevelBXP level = scene.World.levels[0];
		var sameId = ScriptableObject.CreateInstance<LevelBXP>();
		// A second asset given the first level's id; each flag set on the first is expected to
		// read back from this one, so progress is stored by id and not per instance.
		Host.Set(sameId, "id", level.Id);
		level.IsUnlocked = level.IsCompleted = level.HasFinished = level.HasPlatinum = level.IsScorePending = true;
		// A 59-second time and 3 sprockets, with the level completed, are expected to count as a
		// beaten time trial and all sprockets and give a rating of 3.
		level.CurrentTimeTrial = 59f;
		level.CurrentSprocketCount = 3;
		level.CurrentScore = 1200;
		level.IncreaseTries();

		Assert.True(sameId.IsUnlocked && sameId.IsCompleted && sameId.HasFinished && sameId.HasPlatinum && sameId.IsScorePending);
		Assert.True(sameId.HasAllCoins && level.HasAllSprockets && level.HasBeatenTimeTrial);
		Assert.Equal(new[] { 1200, 1, 3 }, new[] { sameId.CurrentScore, sameId.NumberOfTries, level.GetRating() });
		Assert.Equal(0, scene.World.levels[1].GetRating());
	}

	[Fact]
	public void WorldFinished_ReportsTheAchievementOnceAllLevelsAreCompleted()
	{
		scene.Load();
		scene.World.levels[0].IsCompleted = true;
		// With one of the two levels completed, nothing is reported yet.
		Assert.Empty(Social.Progress);

		scene.World.levels[1].IsCompleted = true;
		Assert.Equal(100, Social.Progress["world.finished"]);

		// Cleared so that a second report would show; setting an already completed level to
		// completed again must not send one.
		Social.Progress.Clear();
		scene.World.levels[1].IsCompleted = true;
		Assert.Empty(Social.Progress);
	}

	[Fact]
	public void ScoreSubmission_ReachesTheLevelAndWorldBoards()
	{
		scene.Load();
		LevelBXP[] levels = scene.World.levels;
		levels[0].CurrentScore = 1200;
		levels[1].CurrentScore = 800;
		// Only the first level is pending, yet the world board gets the sum of both scores, 1200 +
		// 800 = 2000, and the pending flag is cleared after sending.
		levels[0].IsScorePending = true;
		foreach (LevelBXP level in levels)
			level.SubmitScore();

		Assert.Equal(1200, Social.Scores["level1"]);
		Assert.Equal(2000, Social.Scores["world"]);
		Assert.False(levels[0].IsScorePending);
	}

	[Fact]
	public void RiderAnimation_SetsUpStatesAndEasesTowardTheTargets()
	{
		scene.Load();
		var rider = ((GameObject)Object.Instantiate(scene.Rider)).GetComponent<BikeCharacter>();
		Animation animation = rider.animation;
		BikeCharacterAnimationController controller = rider.AnimationController;
		Assert.True(animation.IsPlaying("Ride"));
		// The two lean states share layer 10 and flapping uses 11; since the stub's Play stops
		// only states on the same layer, playing one lean stops the other but leaves flapping
		// alone.
		Assert.Equal(new[] { 10, 10, 11 }, new[] { "LeanForward", "LeanBackward", "Flapping" }.Select(n => animation[n].layer));

		controller.Lean(0.5f);
		controller.Velocity(1f);
		// After one 0.1-second frame each value has covered half the way to its target: lean 0.25
		// of 0.5, flapping speed 0.5 of 1.
		Host.Frame(0.1f);
		Assert.Equal(0.25f, animation["LeanForward"].normalizedTime, 4);
		Assert.Equal(0.5f, animation["Flapping"].speed, 4);

		controller.DoReset();
		Host.Frame(0.1f);
		Assert.Equal(0f, animation["Flapping"].speed);
		controller.MenuIdle();
		Assert.True(animation.IsPlaying("MenuIdle"));
		controller.Gifting();
		// Gifting stops MenuIdle, so the two are expected on the same layer.
		Assert.True(animation.IsPlaying("Gifting") && !animation.IsPlaying("MenuIdle"));
		controller.Pause();
		Assert.False(animation.enabled || controller.enabled);
		controller.Continue();
		Assert.True(animation.enabled && controller.enabled);
	}

	[Fact]
	public void RiderOutfit_WearsTheLocalPlayersItemsAndChangesOnEquip()
	{
		// Set before Load so the outfit is read from these saved ids when the scene starts; 1, 3
		// and 4 are expected to be Helmet, Jacket and Jeans.
		Singleton<LocalPlayer>.Instance.HeadId = 1;
		Singleton<LocalPlayer>.Instance.BodyId = 3;
		Singleton<LocalPlayer>.Instance.LegsId = 4;
		scene.Load();
		var costume = scene.Get<BikeCharacterCostumeController>();
		Assert.Equal(new[] { "Helmet", "Jacket", "Jeans" }, new[] { costume.CurrentHead, costume.CurrentBody, costume.CurrentLegs }.Select(p => p.name));
		Assert.False(scene.Get<Renderer>("Cap").gameObject.activeSelf);

		// Item 2 is a head item: it swaps Helmet for Cap and starts the equip effect, the only
		// ParticleSystem in the scene.
		Equip(BXPItemManager.Instance.GetItem(2));
		Assert.Equal("Cap", costume.CurrentHead.name);
		Assert.False(scene.Get<Renderer>("Helmet").gameObject.activeSelf);
		Assert.True(((ParticleSystem)Object.FindSceneObjectsOfType(typeof(ParticleSystem)).Single()).isPlaying);

		// A disabled costume controller ignores equip events, so the head stays Cap.
		costume.enabled = false;
		Equip(BXPItemManager.Instance.GetItem(1));
		Assert.Equal("Cap", costume.CurrentHead.name);
	}

	[Fact]
	public void CharacterSpawn_ReplacesTheSavedRiderAndTakesItsOwnAlong()
	{
		// A rider copy is put under the spawn point before Load; the spawn is expected to swap in
		// its own rider, leaving exactly one BikeCharacter under it.
		var saved = (GameObject)Object.Instantiate(scene.Rider);
		saved.transform.parent = scene.Root.GetComponentsInChildren<CharacterSpawn>()[0].transform;
		scene.Load();
		var spawn = scene.Get<CharacterSpawn>();
		BikeCharacter rider = spawn.CurrentCharacter;
		Assert.Same(rider, spawn.GetComponentsInChildren<BikeCharacter>().Single());
		Assert.Equal(5, scene.Get<Renderer>("Helmet").gameObject.layer);
		Assert.True(rider.animation.IsPlaying("MenuIdle"));
		Assert.True(scene.Get<Renderer>("Shadow").gameObject.activeSelf);

		// Destroying the spawn point removes its rider too.
		Object.DestroyImmediate(spawn.gameObject);
		Assert.Empty(Object.FindSceneObjectsOfType(typeof(BikeCharacter)));
	}

	[Fact]
	public void BikePlayer_DrivesTheRidersLeanFromSpeedOnTheGroundAndTiltInTheAir()
	{
		scene.Load();
		BikePlayer bike = scene.Get<BikePlayer>();
		bike.SetMainBikePlayer();
		// Given the prefab's component, the bike is expected to hold a rider parented under its
		// own transform.
		bike.SetCharacter(scene.Rider.GetComponent<BikeCharacter>());
		Assert.True(bike.IsMainPlayer);
		Assert.Same(bike.transform, bike.Character.transform.parent);

		bike.rigidbody.velocity = new Vector3(15, 0, 0);
		// On the ground the lean comes from speed: 15 along x gives a forward lean of 0.5 after a
		// one-second frame.
		Hit(bike, scene.Get<Collider>("Ground"));
		Host.Frame(1f);
		Assert.Equal(0.5f, bike.Character.animation["LeanForward"].normalizedTime, 4);

		Hit(bike, scene.Get<Collider>("Ground"), "OnCollisionExit");
		// In the air the lean follows tilt instead: a 30-degree roll about the forward axis gives
		// a backward lean of 0.5.
		bike.transform.rotation = Quaternion.AngleAxis(30, Vector3.forward);
		Host.Frame(1f);
		Assert.Equal(0.5f, bike.Character.animation["LeanBackward"].normalizedTime, 4);

		bike.Pause();
		// DoReset after Pause is expected to enable the bike and its physics again.
		bike.DoReset();
		Assert.True(bike.enabled && bike.Physics.enabled);
	}

	[Fact]
	public void Crash_FailsTheRaceWithThePropsMessage()
	{
		scene.Load();
		Hit(scene.Get<BikePlayer>(), scene.Get<Prop>("Rock"));

		Assert.True(BikeRaceLogic.Instance.IsFailed);
		Assert.Equal("You hit a rock!", BikeRaceLogic.Instance.FailMessage);
	}

	[Fact]
	public void Checkpoints_AreNumberedByXAndFollowTheMainBike()
	{
		scene.Load();
		BikePlayer bike = scene.Get<BikePlayer>();
		bike.SetMainBikePlayer();
		// One frame is enough for a CheckpointManager to exist.
		Host.Frame(0.02f);
		Assert.NotEmpty(Object.FindSceneObjectsOfType(typeof(CheckpointManager)));

		CheckpointProp[] checkpoints = scene.Loaded.GetComponentsInChildren<CheckpointProp>();
		// Numbers follow the checkpoints' x positions, not their hierarchy order, so the children
		// in order are numbered 2, 0 and 1.
		Assert.Equal(new[] { 2, 0, 1 }, checkpoints.Select(CheckpointManager.Instance.GetCheckpointNumber));
		// The third child, numbered 1, becomes current when the main bike's collider enters it.
		checkpoints[2].gameObject.SendMessage("OnTriggerEnter", bike.GetComponent<Collider>());
		Assert.Equal(1, CheckpointManager.Instance.GetCurrentCheckpointNumber());

		CheckpointManager.Instance.DoReset();
		// After a reset -1 means no checkpoint has been reached.
		Assert.Equal(-1, CheckpointManager.Instance.GetCurrentCheckpointNumber());
	}

	[Fact]
	public void UI_ShowsAndHidesObjectsByTheirFlag()
	{
		// Cleared before Load so the debug panel is hidden when the scene starts.
		UnityEngine.Debug.isDebugBuild = false;
		scene.Load();
		UIVisibility hud = scene.Get<UIVisibility>("Hud");
		hud.visible = false;
		Assert.False(hud.gameObject.activeSelf);
		hud.visible = true;
		Assert.True(hud.gameObject.activeSelf);
		Assert.False(scene.Get<UIVisibility>("DebugPanel").gameObject.activeSelf);
		Assert.Same(scene.Loaded.transform, scene.Get<UILayer>().parent);
	}

	[Fact]
	public void Messaging_SendReachesTheObjectAndBroadcastItsChildren()
	{
		scene.Load();
		var contact = new PhysicsContactPoint { prop = scene.Get<Prop>("Rock") };
		// Sent to the root alone, the message finds no receiver and is only logged, so the race
		// does not fail; broadcast reaches the children, where it fails with the rock's message.
		Assert.Contains("no receiver", Output(() => MessageUtils.SendMessage(scene.Loaded, "OnStartBailing", contact)));
		Assert.False(BikeRaceLogic.Instance.IsFailed);

		MessageUtils.BroadcastMessage(scene.Loaded, "OnStartBailing", contact);
		Assert.Equal("You hit a rock!", BikeRaceLogic.Instance.FailMessage);
	}

	[Fact]
	public void SpriteOrder_SortsFarToNearAsTheMainCameraSees()
	{
		scene.Load();
		Sprite[] sprites = scene.Loaded.GetComponentsInChildren<Sprite>();
		// With the main camera present, the far sprite sorts first.
		Array.Sort(sprites, new SpriteDrawLayerComparer());
		Assert.Equal(new[] { "FarSprite", "NearSprite" }, sprites.Select(s => s.name));

		// Without a camera the expected order is near then far, the order the reversed array
		// already has.
		Object.DestroyImmediate(scene.Get<Camera>().gameObject);
		Array.Reverse(sprites);
		Array.Sort(sprites, new SpriteDrawLayerComparer());
		Assert.Equal(new[] { "NearSprite", "FarSprite" }, sprites.Select(s => s.name));
	}
}
