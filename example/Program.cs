// The host's part, played on the engine stand-in: authors a race scene in edit mode, loads it in play
// mode, runs frames and delivers the physics messages as the engine would, then prints what the
// game's own code made of it.
using System;
using System.Linq;
using UnityEngine;

public class RaceScene
{
	public GameObject Rider, Root, Loaded;
	public World World;

	// Edit mode: what is made here is an asset, as a designer authors it.
	public static RaceScene Author()
	{
		Application.isPlaying = false;
		var scene = new RaceScene { Rider = new GameObject("Rider"), Root = new GameObject("Race") };
		GameObject rider = scene.Rider, root = scene.Root;
		rider.AddComponent<BikeCharacter>();
		rider.AddComponent<Animation>();
		var animation = rider.AddComponent<BikeCharacterAnimationController>();
		animation.leanDamping = animation.flappingDamping = 5;
		animation.baseClip = Clip("Ride");
		animation.leanForward = Clip("LeanForward");
		animation.leanBackward = Clip("LeanBackward");
		animation.flapping = Clip("Flapping");
		animation.menuIdle = Clip("MenuIdle");
		animation.menuIdleFemale = Clip("MenuIdleFemale");
		animation.gifting = Clip("Gifting");
		var costume = rider.AddComponent<BikeCharacterCostumeController>();
		costume.heads = new[] { Add<Renderer>(rider, "Helmet").gameObject, Add<Renderer>(rider, "Cap").gameObject };
		costume.bodies = new[] { Add<Renderer>(rider, "Jacket").gameObject };
		costume.legs = new[] { Add<Renderer>(rider, "Jeans").gameObject };
		costume.equipEffect = new GameObject("EquipEffect");
		costume.equipEffect.AddComponent<ParticleSystem>();

		GameObject bike = Add<Rigidbody>(root, "Bike").gameObject;
		bike.AddComponent<Collider>();
		bike.AddComponent<Bike>();
		bike.AddComponent<BikePlayer>();
		bike.AddComponent<BikeControls>();
		bike.AddComponent<BikePhysics>();
		bike.AddComponent<BikeSoundController>();
		bike.AddComponent<BikeBailController>();
		bike.AddComponent<BikeSidekickController>();
		foreach (float x in new[] { 30f, 10f, 20f })
			Add<CheckpointProp>(root, "Checkpoint", x).gameObject.AddComponent<Collider>();
		Add<Collider>(root, "Ground");
		var rock = Add<Prop>(root, "Rock", 40);
		rock.gameObject.AddComponent<Collider>();
		Host.Set(rock, "crashMessage", "You hit a rock!");
		GameObject logic = Add<BikeRaceLogic>(root, "Logic").gameObject;
		logic.AddComponent<BXPItemManager>().items = new[]
		{
			Item(1, BXPItem.ItemType.Head, "Helmet"), Item(2, BXPItem.ItemType.Head, "Cap"),
			Item(3, BXPItem.ItemType.Body, "Jacket"), Item(4, BXPItem.ItemType.Legs, "Jeans")
		};
		logic.AddComponent<AchievementsManager>();
		Add<Camera>(root, "Camera").transform.position = new Vector3(0, 0, -10);
		Add<Sprite>(root, "NearSprite").transform.position = new Vector3(0, 0, 5);
		Add<Sprite>(root, "FarSprite").transform.position = new Vector3(0, 0, 15);
		GameObject ui = Add<UILayer>(root, "UILayer").gameObject;
		Add<UIVisibility>(ui, "Hud");
		Add<UIDebugVisibility>(ui, "DebugPanel");
		Add<LoadingScreen>(root, "LoadingScreen");
		var spawn = Add<CharacterSpawn>(root, "MenuSpawn", -5);
		spawn.gameObject.layer = 5;
		Host.Set(spawn, "defaultCharacterPrefab", rider.GetComponent<BikeCharacter>());
		Host.Set(spawn, "characterStartState", BikeCharacter.State.Menu);
		Host.Set(spawn, "shadowProjector", Add<Renderer>(spawn.gameObject, "Shadow").gameObject);

		scene.World = ScriptableObject.CreateInstance<World>();
		scene.World.leaderboard = "world";
		scene.World.achievementId = "world.finished";
		scene.World.levels = new[] { Level(1, LevelBXP.Type.TimeTrial, "level1"), Level(2, LevelBXP.Type.ScoreTrial, "") };
		Host.Set(scene.World.levels[0], "isUnlocked", true);
		scene.World.levels[1].leaderboardType = LeaderboardSubmitType.World;
		foreach (LevelBXP level in scene.World.levels)
			level.World = scene.World;
		return scene;
	}

	public GameObject Load()
	{
		return Loaded = Host.Load(Root);
	}

	public T Get<T>(string name = null) where T : Component
	{
		return Loaded.GetComponentsInChildren<T>().First(c => name == null || c.name == name);
	}

	public static T Add<T>(GameObject parent, string name, float x = 0) where T : Component
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.position = new Vector3(x, 0, 0);
		return child.AddComponent<T>();
	}

	static AnimationClip Clip(string name)
	{
		return new AnimationClip { name = name };
	}

	static BXPItem Item(int id, BXPItem.ItemType type, string part)
	{
		return new BXPItem { id = id, type = type, gameObjectName = part };
	}

	static LevelBXP Level(int id, LevelBXP.Type type, string board)
	{
		var level = ScriptableObject.CreateInstance<LevelBXP>();
		Host.Set(level, "id", id);
		level.type = type;
		level.timeTrial = 60;
		level.scoreTrial = 1000;
		level.sprocketCount = 3;
		level.leaderboard = board;
		return level;
	}
}

public static class Program
{
	public static void Main()
	{
		PlayerPrefs.DeleteAll();
		Debug.isDebugBuild = false;
		Singleton<LocalPlayer>.Instance.HeadId = 1;
		Singleton<LocalPlayer>.Instance.BodyId = 3;
		Singleton<LocalPlayer>.Instance.LegsId = 4;
		RaceScene scene = RaceScene.Author();
		scene.Load();

		BikePlayer bike = scene.Get<BikePlayer>();
		Collider ground = scene.Get<Collider>("Ground");
		bike.SetMainBikePlayer();
		bike.SetCharacter(scene.Rider.GetComponent<BikeCharacter>());
		Animation rider = bike.Character.animation;
		bike.rigidbody.velocity = new Vector3(15, 0, 0);
		bike.gameObject.SendMessage("OnCollisionEnter", new Collision(ground));
		for (int i = 0; i < 10; i++)
			Host.Frame(0.02f);
		Console.WriteLine("On the ground at half top speed: lean {0:F2}, flapping {1:F2}", rider["LeanForward"].normalizedTime, rider["Flapping"].speed);
		bike.gameObject.SendMessage("OnCollisionExit", new Collision(ground));
		bike.transform.rotation = Quaternion.AngleAxis(30, Vector3.forward);
		for (int i = 0; i < 10; i++)
			Host.Frame(0.02f);
		Console.WriteLine("In the air, tilted 30 degrees: lean {0:F2}, flapping {1:F2}", rider["LeanForward"].normalizedTime, rider["Flapping"].speed);

		foreach (CheckpointProp checkpoint in scene.Loaded.GetComponentsInChildren<CheckpointProp>().OrderBy(c => c.transform.position.x).Take(2))
			checkpoint.gameObject.SendMessage("OnTriggerEnter", bike.GetComponent<Collider>());
		Console.WriteLine("Current checkpoint: {0}", CheckpointManager.Instance.GetCurrentCheckpointNumber());

		var equipped = ObjectPoolManager.GetObject<EquippedItemEvent>();
		equipped.Item = BXPItemManager.Instance.GetItem(2);
		Singleton<EventSystem>.Instance.SendEvent(equipped);
		Console.WriteLine("Equipped head: {0}", bike.Character.GetComponent<BikeCharacterCostumeController>().CurrentHead.name);

		bike.Pause();
		bike.Continue();
		bike.ReturnToCheckpoint(CheckpointManager.Instance.CurrentCheckpoint);
		bike.gameObject.SendMessage("OnCollisionEnter", new Collision(scene.Get<Collider>("Rock")));
		Console.WriteLine("Race failed: {0}, \"{1}\"", BikeRaceLogic.Instance.IsFailed, BikeRaceLogic.Instance.FailMessage);

		LevelBXP[] levels = scene.World.levels;
		levels[0].CurrentScore = 1200;
		levels[0].CurrentTimeTrial = 58.5f;
		levels[0].CurrentSprocketCount = 3;
		levels[1].CurrentScore = 800;
		levels[1].CurrentScoreTrial = 800;
		levels[1].CurrentSprocketCount = 3;
		levels[1].IsUnlocked = true;
		foreach (LevelBXP level in levels)
		{
			level.HasFinished = true;
			level.IsCompleted = true;
			level.SubmitScore();
			Console.WriteLine("Level {0}: {1} stars", level.Id, level.GetRating());
		}
		Console.WriteLine("Leaderboards: {0}", string.Join(", ", Social.Scores.Select(s => s.Key + " " + s.Value)));
		Console.WriteLine("Achievements: {0}", string.Join(", ", Social.Progress.Select(p => p.Key + " " + p.Value + "%")));

		var sprites = scene.Loaded.GetComponentsInChildren<Sprite>();
		Array.Sort(sprites, new SpriteDrawLayerComparer());
		Console.WriteLine("Sprites, drawn first to last: {0}", string.Join(", ", sprites.Select(s => s.name)));
		Console.WriteLine("UI shown: {0}", string.Join(", ", scene.Loaded.GetComponentsInChildren<UIVisibility>().Select(u => u.name + " " + u.gameObject.activeSelf)));
		Animation menuRider = scene.Get<CharacterSpawn>().CurrentCharacter.animation;
		Console.WriteLine("Menu rider plays: {0}", menuRider.Cast<AnimationState>().First(s => s.layer == 0 && menuRider.IsPlaying(s.name)).name);
		Host.Unload();
	}
}
