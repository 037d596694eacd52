using UnityEngine;

/// <summary>
/// The scenes, laid out as the editor would: the title with its buttons, the resume scene and
/// levels 1-3. Pieces sit 20 units apart with boxes 10 wide; bars slide right, their parts 8 wide,
/// into a killer 2 wide at the hole. Level 1: Starter, cable, hook. Level 2: a switch sends the
/// signal to hook A or hook B; A's bar runs into B's part until B is solved. Level 3: a triple
/// cable, an antenna group, a Moving piece.
/// </summary>
public static class Levels
{
	private static readonly Vector3 Right = new Vector3(1, 0, 0);
	private static readonly Vector3 Left = new Vector3(-1, 0, 0);
	private static readonly Vector3 Up = new Vector3(0, 1, 0);
	private static readonly Vector3 Down = new Vector3(0, -1, 0);

	public static void Register()
	{
		Host.Register("title", Title);
		Host.Register("resume", () => new GameObject("Resume").AddComponent<goToMain>());
		Host.Register("1", Level1);
		Host.Register("2", Level2);
		Host.Register("3", Level3);
	}

	private static void Title()
	{
		GameObject fader = new GameObject("Fader");
		fader.AddComponent<tk2dSprite>();
		fader.AddComponent<fader2>();
		Host.MakePrefab(fader);
		new GameObject("Play").AddComponent<StartGame>().faderPrefab = fader.transform;
		new GameObject("Reset").AddComponent<ResetGame>();
		new GameObject("Ending").AddComponent<endingButton>();
		new GameObject("Next").AddComponent<rightTest>();
	}

	public static void Level1()
	{
		title tit = Common();
		Starter(new[] { Right }, 1);
		Cable("Cable", 20, 0, new[] { Right, Left }, 1);
		Hook("Hook", 40, 0, 1, 0, -20, 3, 10, tit);
	}

	private static void Level2()
	{
		title tit = Common();
		Starter(new[] { Right }, 1, 2);
		Cable("Cable", 20, 0, new[] { Right, Left }, 1, 2);
		Switch s = Piece("Switch", "Switch", null, 40, 0).AddComponent<Switch>();
		s.raycastDirection = new[] { Right };
		s.deleteList.AddRange(new[] { 1, 2 });
		Cable("CableA", 60, 0, new[] { Right, Left }, 1);
		Hook("HookA", 80, 0, 1, 0, -40, 3, 10, tit);
		Cable("CableB", 40, -20, new[] { Right, Up }, 2);
		Hook("HookB", 60, -20, 2, 30, -20, 1, 40, tit);
	}

	private static void Level3()
	{
		title tit = Common();
		Starter(new[] { Right }, 1);
		CableChecker triple = Cable("Triple", 20, 0, new[] { Right, Left }, 1);
		triple.triple = true;
		triple.left = Arm("Left", triple, -5, 0);
		triple.right = Arm("Right", triple, 5, 0);
		triple.up = Arm("Up", triple, 0, 5);
		triple.down = Arm("Down", triple, 0, -5);
		Transform group = Make("Antenas", null, 0, 0).transform;
		group.gameObject.AddComponent<AntenasControl>();
		Antena("Antena1", group, 40, 0, Down);
		Antena("Antena2", group, 80, 40, Right);
		Cable("Cable", 100, 40, new[] { Right, Left }, 1);
		Hook("Hook", 120, 40, 1, 0, 20, 3, 10, tit);
		Piece("Moving", "HookPart", null, 40, -20).AddComponent<HookMove>();
		Piece("Wall", "Untagged", Make("Walls", null, 0, 0).transform, 70, -20).AddComponent<PartCollision>();
	}

	/// <summary>What every level holds: General, the mixer, the lives panel, the number, the
	/// title, the arrows and the buttons. Returns the title, which the hooks hide.</summary>
	private static title Common()
	{
		new GameObject("General").AddComponent<General>();
		new GameObject("MasterAudio").AddComponent<AudioControl>();
		lifesControl lifes = new GameObject("Lifes").AddComponent<lifesControl>();
		lifes.cont = Make("Panel", lifes.transform, -30, 100).transform;
		lifes.life1 = Make("Life1", lifes.cont, 0, 0).transform;
		lifes.life2 = Make("Life2", lifes.cont, 10, 0).transform;
		lifes.life3 = Make("Life3", lifes.cont, 20, 0).transform;
		GameObject number = Make("Number", null, 60, 100);
		number.AddComponent<tk2dTextMesh>();
		number.AddComponent<numberControl>();
		GameObject heading = Make("Title", null, 100, 100);
		heading.AddComponent<tk2dSprite>();
		Arrows left = Make("Left", null, -40, 80).AddComponent<Arrows>();
		left.left = true;
		left.maxLevel = 3;
		Make("Right", null, 160, 80).AddComponent<Arrows>().maxLevel = 3;
		Make("Restart", null, 140, 100).AddComponent<RestartLevel>();
		Make("Exit", null, 160, 100).AddComponent<Exit>();
		return heading.AddComponent<title>();
	}

	private static GameObject Make(string name, Transform parent, float x, float y)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, 0);
		return o;
	}

	private static GameObject Piece(string name, string tag, Transform parent, float x, float y)
	{
		GameObject o = Make(name, parent, x, y);
		o.tag = tag;
		o.AddComponent<BoxCollider>().size = new Vector3(10, 10, 10);
		o.AddComponent<tk2dSprite>();
		return o;
	}

	private static void Starter(Vector3[] directions, params int[] deleteList)
	{
		StartSignal starter = Piece("Starter", "Starter", null, 0, 0).AddComponent<StartSignal>();
		starter.raycastDirection = directions;
		starter.deleteList.AddRange(deleteList);
	}

	private static CableChecker Cable(string name, float x, float y, Vector3[] directions, params int[] deleteList)
	{
		CableChecker cable = Piece(name, "Cable", null, x, y).AddComponent<CableChecker>();
		cable.raycastDirection = directions;
		cable.deleteList.AddRange(deleteList);
		return cable;
	}

	private static Transform Arm(string name, CableChecker cable, float x, float y)
	{
		GameObject arm = Make(cable.name + name, cable.transform, x, y);
		arm.AddComponent<tk2dSprite>();
		return arm.transform;
	}

	private static void Antena(string name, Transform group, float x, float y, Vector3 direction)
	{
		GameObject o = Piece(name, "Antena", group, x, y);
		Antena antena = o.AddComponent<Antena>();
		antena.raycastDirection = new[] { direction };
		antena.deleteList.Add(1);
		antena.animat = o.AddComponent<tk2dSpriteAnimator>();
	}

	/// <summary>A hook with its bar (parts 10 apart, left of the bar's origin), the killer at its
	/// hole and the hider that animates over it; bar and killer are placed from the hook.</summary>
	private static void Hook(string name, float x, float y, int deleteNumber, float barX, float barY, int parts, float killerX, title tit)
	{
		HookControl hook = Piece(name, "Hook", null, x, y).AddComponent<HookControl>();
		hook.deleteNumber = deleteNumber;
		hook.tit = tit;
		hook.movingPart = Make(name + "Bar", hook.transform, barX, barY).transform;
		for (int i = 1; i <= parts; i++)
		{
			GameObject part = Make(name + "Part" + i, hook.movingPart, -10 * i, 0);
			part.tag = "HookPart";
			part.AddComponent<BoxCollider>().size = new Vector3(8, 8, 8);
			part.AddComponent<PartCollision>();
		}
		GameObject killer = Make(name + "Killer", hook.transform, killerX, barY);
		killer.AddComponent<BoxCollider>().size = new Vector3(2, 8, 8);
		killer.AddComponent<HookPartKiller>();
		GameObject hider = Make(name + "Hider", hook.transform, killerX, barY);
		hider.AddComponent<tk2dSprite>();
		hook.hiderAnimator = hider.AddComponent<tk2dSpriteAnimator>();
	}
}
