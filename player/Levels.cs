// The levels as the editor's scenes would build them: objects, components, inspector values and blank
// textures.
using UnityEngine;

public static class Levels
{
	/// <summary>Level 0: 3D-text items Play, About and Back.</summary>
	public static void Menu()
	{
		Camera(0, 0, 0);
		MenuItem("Play", "play", 0, 1, 10);
		MenuItem("About", "about1", 0, -1, 10).m_CamPos = new Vector3(0, -20, 0);
		MenuItem("Back", "back", 0, -21, 10);
	}

	/// <summary>Level 1: towers C, B and A (where the disks start), disk prefabs, texts, buttons 3 to 10 and Reset.</summary>
	public static void Hanoi()
	{
		GameObject floor = Make("Base", 0, 0, 0);
		Camera(0, 5, -10).AddComponent<brasania_hanoi_cam>().m_Base = floor;
		brasania_hanoi_game game = Add<brasania_hanoi_game>("Game", 0, 0, 0);
		game.m_YMargin = 0.25f;
		game.m_CanSendIOSStuff = true;
		game.m_Bases = new GameObject[] { floor };
		game.m_Towers = new GameObject[] { HanoiTower("TowerC", "c", 3), HanoiTower("TowerB", "b", 0), HanoiTower("TowerA", "a", -3) };
		game.m_Disks = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			game.m_Disks[i] = new GameObject("Disk" + i);
			game.m_Disks[i].AddComponent<brasania_hanoi_disk>();
			Engine.Prefab(game.m_Disks[i]);
		}
		game.m_txtMeshMoves = Add<TextMesh>("Moves", -4, 4, 0);
		game.m_txtMeshTime = Add<TextMesh>("Time", 4, 4, 0);
		for (int n = 3; n <= 10; n++) Add<UIButton>(n.ToString(), n - 7, -2, 0).onClick.Add(new EventDelegate(game, "OnBtn" + n + "_Clicked"));
		MenuItem("Reset", "reset", 0, -3, 0);
	}

	/// <summary>Level 2: the toh game, every field of its manager wired.</summary>
	public static void Toh()
	{
		Camera(0, 3, -10);
		brasania_toh_gm gm = Add<brasania_toh_gm>("GameManager", 0, 0, 0);
		gm.m_Towers = new brasania_toh_tower[3];
		for (int i = 0; i < 3; i++) gm.m_Towers[i] = Add<brasania_toh_tower>("Tower" + (i + 1), 4 * i - 4, 0, 0);
		gm.m_Disks = new brasania_toh_disk[10];
		for (int i = 0; i < 10; i++)
		{
			gm.m_Disks[i] = Add<brasania_toh_disk>("Disk" + i, 0, 0.2f + 0.15f * i, 0);
			gm.m_Disks[i].m_RotSpeed = 90;
		}
		GameObject menu = gm.m_pnlMenu = Make("Menu", 0, 0, -1);
		gm.m_listDisks = Under<UIPopupList>(menu, "Disks");
		for (int n = 3; n <= 10; n++) gm.m_listDisks.items.Add(n.ToString());
		gm.m_listDisks.value = "3";
		gm.m_listDisks.onChange.Add(new EventDelegate(gm, "SelectionChanged"));
		gm.m_btnPlay = Under<UIButton>(menu, "Play");
		gm.m_btnLB = Under<UIButton>(menu, "Leaderboard");
		gm.m_btnRestart = Under<UIButton>(menu, "Restart");
		gm.m_btnResume = Under<UIButton>(menu, "Resume");
		gm.m_lblCurrentScore = Under<UILabel>(menu, "Score");
		gm.m_lblPreScore = Under<UILabel>(menu, "Best");
		gm.m_lblPause = Under<UILabel>(menu, "Paused");
		gm.m_lblPause.text = "Paused";
		gm.m_txtMpMoves = Add<TMPro.TextMeshPro>("Moves", -4, 4, 0);
		gm.m_txtMpTimer = Add<TMPro.TextMeshPro>("Timer", 4, 4, 0);
		Add<brasania_toh_pausemenu>("Pause", 5, 5, 0);
		GameObject kong = Make("KONGAPI", 0, 0, 0);
		kong.AddComponent<brasania_kongregateAPI>().m_txtDebug = Under<TMPro.TextMeshPro>(kong, "KongDebug");
		Add<brasania_IOS_GC>("GameCenter", 0, 0, 0);
	}

	/// <summary>Level 3: iTween's sample objects.</summary>
	public static void Samples()
	{
		Camera(0, 0, -10);
		Add<MoveSample>("MoveSample", -2, 0, 0);
		Add<RotateSample>("RotateSample", 2, 0, 0);
		Add<SampleInfo>("SampleInfo", 0, 0, 0);
	}

	static GameObject Make(string name, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static T Add<T>(string name, float x, float y, float z) where T : Component, new()
	{
		return Make(name, x, y, z).AddComponent<T>();
	}

	static T Under<T>(GameObject parent, string name) where T : Component, new()
	{
		T child = Add<T>(name, parent.transform.position.x, parent.transform.position.y, parent.transform.position.z);
		child.transform.parent = parent.transform;
		return child;
	}

	static GameObject Camera(float x, float y, float z)
	{
		GameObject go = Make("Camera", x, y, z);
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		return go;
	}

	static brasania_toh_menuitem MenuItem(string name, string button, float x, float y, float z)
	{
		GameObject go = Make(name, x, y, z);
		go.AddComponent<TextMesh>().text = name;
		go.AddComponent<BoxCollider>().size = new Vector3(3, 1, 1);
		brasania_toh_menuitem item = go.AddComponent<brasania_toh_menuitem>();
		item.m_BtnName = button;
		return item;
	}

	static GameObject HanoiTower(string name, string towerName, float x)
	{
		GameObject go = Make(name, x, 0, 0);
		go.tag = "pegs";
		go.AddComponent<Renderer>();
		go.AddComponent<BoxCollider>().size = new Vector3(0.5f, 4, 0.5f);
		brasania_hanoi_tower tower = go.AddComponent<brasania_hanoi_tower>();
		tower.m_TowerName = towerName;
		tower.m_Txrt_Grn = new Texture { name = "green" };
		tower.m_Txrt_Red = new Texture { name = "red" };
		return go;
	}
}
