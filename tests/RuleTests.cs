/*
 * Checks the edge rules of the same scripts: event dispatch by exact runtime type, what a level
 * needs to be rated, score submission without a manager or board, fallbacks in the rider's
 * animation, outfit and spawn, the bike's speed cap, reset, pause and crash guards, checkpoints
 * outside play mode, and UI visibility reapplied on enable. Like JobTests it builds on SceneTest's
 * fresh scene. CountingSidekick records how often the bike resets its sidekick.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class RuleTests : SceneTest
{
	/// <summary>
	/// Replaces DoReset with a counter; added to the bike before Load so the bike uses it as its
	/// sidekick.
	/// </summary>
	class CountingSidekick : BikeSidekickController
	{
		public int Resets;

		public override void DoReset()
		{
			Resets++;
		}
	}

	[Fact]
	public void EventBus_DispatchesByRuntimeTypeAndResetsEachEventType()
	{
		var bus = new EventSystem();
		int heard = 0;
		EventSystem.EventDelegate<LevelEvent<LevelBXP>> listener = e => heard++;
		bus.AddListener(listener);
		bus.SendEvent(new LockLevelEvent<LevelBXP>());
		// A listener for the base LevelEvent type does not hear a LockLevelEvent, so dispatch is
		// expected to go by the event's exact runtime type.
		Assert.Equal(0, heard);
		bus.RemoveListener(listener);
		bus.SendEvent(new LevelEvent<LevelBXP>());
		Assert.Equal(0, heard);

		var unlock = new UnlockLevelEvent<LevelBXP> { Level = scene.World.levels[0], IsPending = true };
		var equipped = new EquippedItemEvent { Item = new BXPItem() };
		bus.SendEvent(unlock);
		bus.SendEvent(equipped);
		// Each event type clears its own fields on return to the pool: Level and IsPending here,
		// Item there.
		Assert.True(unlock.Level == null && !unlock.IsPending && equipped.Item == null);
		// Events made with new are pooled after sending as well.
		Assert.Same(unlock, ObjectPoolManager.GetObject<UnlockLevelEvent<LevelBXP>>());
	}

	[Fact]
	public void LevelProgress_RatesOnlyCompletedLevelsByTheirTrial()
	{
		LevelBXP time = scene.World.levels[0], score = scene.World.levels[1];
		time.coinCount = 2;
		time.CurrentCoinCount = 2;
		time.IsUnlocked = time.HasFinished = true;
		// Before completion, HasFinished reads false though set true and 2 of 2 coins do not count
		// as all coins, so both depend on IsCompleted.
		Assert.False(time.HasFinished || time.HasAllCoins);
		Assert.Equal(0, time.GetRating());

		time.IsCompleted = true;
		Assert.True(time.HasFinished && time.HasAllCoins);
		time.CurrentCoinCount = 3;
		// 3 coins against a count of 2 is not all coins, so the two counts must match.
		Assert.False(time.HasAllCoins);
		time.CurrentTimeTrial = 61f;
		// 61 seconds does not beat the time trial but 60.9 does, raising the rating from 1 to 2.
		Assert.Equal(1, time.GetRating());
		time.CurrentTimeTrial = 60.9f;
		Assert.Equal(2, time.GetRating());

		score.IsUnlocked = score.IsCompleted = true;
		score.CurrentScoreTrial = 999;
		// A completed score level still rates 0 with a trial score of 999; 1000 plus 3 sprockets
		// gives 2.
		Assert.Equal(0, score.GetRating());
		score.CurrentScoreTrial = 1000;
		score.CurrentSprocketCount = 3;
		Assert.Equal(2, score.GetRating());

		// With the stored field set true directly, assigning false through the property has no
		// effect, so unlocking only goes one way.
		Host.Set(score, "isUnlocked", true);
		score.IsUnlocked = false;
		Assert.True(score.IsUnlocked);
	}

	[Fact]
	public void ScoreSubmission_SendsNothingWithoutAManagerOrABoard()
	{
		LevelBXP[] levels = scene.World.levels;
		levels[0].CurrentScore = 800;
		levels[0].IsScorePending = true;
		// Without Load there is no manager, so the pending score is neither reported nor cleared.
		levels[0].SubmitScore();
		Assert.Empty(Social.Scores);
		Assert.True(levels[0].IsScorePending);

		scene.Load();
		// A level with no world and one with an empty board name both send nothing.
		levels[1].World = null;
		levels[1].SubmitScore();
		levels[0].leaderboard = "";
		levels[0].SubmitScore();
		Assert.Empty(Social.Scores);
		levels[0].leaderboard = "level1";
		levels[0].SubmitScore();
		Assert.Equal(800, Social.Scores["level1"]);
	}

	[Fact]
	public void RiderAnimation_SplitsLeanBySignAndPicksIdleByGender()
	{
		// Removing the gifting clip before Load makes instantiating the rider log "Missing
		// animation clip!" exactly once.
		scene.Rider.GetComponent<BikeCharacterAnimationController>().gifting = null;
		scene.Load();
		BikeCharacter rider = null;
		string log = Output(() => rider = ((GameObject)Object.Instantiate(scene.Rider)).GetComponent<BikeCharacter>());
		Assert.Single(Regex.Matches(log, "Missing animation clip!"));

		BikeCharacterAnimationController controller = rider.AnimationController;
		controller.Lean(-0.4f);
		Host.Frame(0.2f);
		// A negative lean is split by sign: the backward state gets 0.4 and the forward state
		// -0.4, both at the full target after a 0.2-second frame.
		Assert.Equal(new[] { 0.4f, -0.4f }, new[] { "LeanBackward", "LeanForward" }.Select(n => rider.animation[n].normalizedTime));

		rider.IsFemale = true;
		controller.MenuIdle();
		Assert.True(rider.animation.IsPlaying("MenuIdleFemale"));

		controller.Pause();
		controller.Pause();
		controller.Continue();
		// Two pauses and one Continue enable the controller again; a controller disabled before
		// Pause stays disabled after Continue, so Pause keeps the state it found.
		Assert.True(controller.enabled);
		controller.enabled = false;
		controller.Pause();
		controller.Continue();
		Assert.False(controller.enabled);
	}

	[Fact]
	public void RiderOutfit_HidesUnmatchedPartsAndPlaysTheEffectOnlyWhereAPartShows()
	{
		scene.Load();
		var costume = scene.Get<BikeCharacterCostumeController>();
		// With no saved ids no head is worn and every part stays shown.
		Assert.Null(costume.CurrentHead);
		Assert.True(scene.Get<Renderer>("Helmet").gameObject.activeSelf && scene.Get<Renderer>("Cap").gameObject.activeSelf);

		Equip(new BXPItem { type = BXPItem.ItemType.Head, gameObjectName = "Beret" });
		// A name that matches no part hides every head part and starts no effect.
		Assert.False(scene.Get<Renderer>("Helmet").gameObject.activeSelf || scene.Get<Renderer>("Cap").gameObject.activeSelf);
		Assert.Empty(Object.FindSceneObjectsOfType(typeof(ParticleSystem)));

		// The lower-case name still matches the Helmet part; afterwards body and legs are expected
		// empty and the rider female.
		Equip(new BXPItem { type = BXPItem.ItemType.Character, gameObjectName = "helmet" });
		Assert.Equal("Helmet", costume.CurrentHead.name);
		Assert.True(costume.CurrentBody == null && costume.CurrentLegs == null && costume.Character.IsFemale);
		Assert.Single(Object.FindSceneObjectsOfType(typeof(ParticleSystem)));

		// With no equip effect set, equipping adds no second ParticleSystem.
		costume.equipEffect = null;
		Equip(new BXPItem { type = BXPItem.ItemType.Head, gameObjectName = "Cap" });
		Assert.Single(Object.FindSceneObjectsOfType(typeof(ParticleSystem)));
	}

	[Fact]
	public void CharacterSpawn_WithoutAPrefabLeavesNoRiderAndHidesTheShadow()
	{
		Host.Set(scene.Root.GetComponentsInChildren<CharacterSpawn>()[0], "defaultCharacterPrefab", null);
		scene.Load();
		Assert.Null(scene.Get<CharacterSpawn>().CurrentCharacter);
		Assert.False(scene.Get<Renderer>("Shadow").gameObject.activeSelf);
	}

	[Fact]
	public void BikePlayer_ClampsSpeedResetsAndPausesOnce()
	{
		scene.Root.GetComponentsInChildren<BikePlayer>()[0].gameObject.AddComponent<CountingSidekick>();
		scene.Load();
		BikePlayer bike = scene.Get<BikePlayer>();
		var sidekick = bike.GetComponent<CountingSidekick>();
		bike.SetCharacter(scene.Rider.GetComponent<BikeCharacter>());
		BikeCharacter first = bike.Character;
		bike.rigidbody.velocity = new Vector3(60, 0, 0);
		Hit(bike, scene.Get<Collider>("Ground"));
		Host.Frame(1f);
		// Speed 60 gives a lean of exactly 1, so the lean is capped at full.
		Assert.Equal(1f, first.animation["LeanForward"].normalizedTime);

		bike.transform.position = new Vector3(50, 0, 0);
		bike.DoReset();
		// DoReset moves the bike back to x 0 with no velocity and replaces the rider: the first is
		// destroyed and a new one is held.
		Assert.True(bike.transform.position.x == 0 && bike.rigidbody.velocity.magnitude == 0);
		Assert.True(!first && bike.Character);

		var checkpoint = scene.Get<CheckpointProp>();
		bike.ReturnToCheckpoint(checkpoint);
		sidekick.enabled = false;
		bike.ReturnToCheckpoint(checkpoint);
		// The bike moves to the checkpoint at x 30, and after the DoReset and both returns, the
		// second with the sidekick disabled, the counter is expected at 2.
		Assert.Equal(30, bike.transform.position.x);
		Assert.Equal(2, sidekick.Resets);

		bike.Pause();
		bike.Pause();
		bike.Continue();
		// Two pauses and one Continue enable the bike and its physics again but leave the sidekick
		// disabled, as it was before; physics turned off by hand stays off after Continue.
		Assert.True(bike.enabled && bike.Physics.enabled && !sidekick.enabled);
		bike.Physics.enabled = false;
		bike.Continue();
		Assert.False(bike.Physics.enabled);
	}

	[Fact]
	public void Crash_UpsideDownWithoutAPropAndOnlyOnceUntilReset()
	{
		scene.Load();
		BikePlayer bike = scene.Get<BikePlayer>();
		Hit(bike, scene.Get<Collider>("Ground"));
		Hit(bike, scene.Get<CheckpointProp>());
		// Touching the ground or a checkpoint does not fail the race.
		Assert.False(BikeRaceLogic.Instance.IsFailed);

		bike.transform.rotation = Quaternion.AngleAxis(180, Vector3.forward);
		Hit(bike, scene.Get<Collider>("Ground"));
		// Touching the ground upside down, turned 180 degrees, fails without a message, and the
		// later rock hit does not replace that failure.
		Hit(bike, scene.Get<Prop>("Rock"));
		Assert.True(BikeRaceLogic.Instance.IsFailed);
		Assert.Null(BikeRaceLogic.Instance.FailMessage);

		bike.DoReset();
		// After DoReset the rock can fail the race again, now with its message.
		Hit(bike, scene.Get<Prop>("Rock"));
		Assert.Equal("You hit a rock!", BikeRaceLogic.Instance.FailMessage);
	}

	[Fact]
	public void Checkpoints_CountOnlyTheMainBikeAndNoManagerIsMadeInEditMode()
	{
		scene.Load();
		BikePlayer bike = scene.Get<BikePlayer>();
		var checkpoint = scene.Get<CheckpointProp>();
		Host.Frame(0.02f);
		checkpoint.gameObject.SendMessage("OnTriggerEnter", bike.GetComponent<Collider>());
		// The bike is not the main one, so entering does not make the checkpoint current.
		Assert.Null(CheckpointManager.Instance.CurrentCheckpoint);
		Assert.Equal(-1, CheckpointManager.Instance.GetCheckpointNumber(null));
		// Null and a checkpoint added after loading both number -1.
		Assert.Equal(-1, CheckpointManager.Instance.GetCheckpointNumber(RaceScene.Add<CheckpointProp>(scene.Loaded, "Late")));

		Host.Unload();
		Application.isPlaying = false;
		// With no scene and play mode off, asking for the instance yields no manager.
		Assert.False(CheckpointManager.Instance);
	}

	[Fact]
	public void UI_ReappliesTheFlagOnEnableAndKeepsDebugObjectsHidden()
	{
		UnityEngine.Debug.isDebugBuild = false;
		scene.Load();
		UIVisibility hud = scene.Get<UIVisibility>("Hud"), debug = scene.Get<UIVisibility>("DebugPanel");
		hud.visible = false;
		hud.gameObject.SetActive(true);
		debug.gameObject.SetActive(true);
		// Enabling the objects by hand reapplies the flags: the hidden HUD turns itself off again
		// and the debug panel stays hidden outside a debug build.
		Assert.False(hud.gameObject.activeSelf || debug.gameObject.activeSelf);
	}
}
