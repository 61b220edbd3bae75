// The jobs' scenes as the editor holds them: objects, components, the Inspector's values.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// The position is set before the parent, and the parent setter keeps world position, so at
	/// stays a world point even for a child.
	/// </summary>
	public static GameObject Place (string name, Vector3 at, Transform parent = null) {
		GameObject g = new GameObject (name);
		g.transform.position = at;
		g.transform.parent = parent;
		return g;
	}

	/// <summary>
	/// AddComponent runs Awake, so GameManager.me is this manager at once, and its null lists such
	/// as perso are already filled.
	/// </summary>
	static GameManager Manager () {
		return new GameObject ("GameManager").AddComponent<GameManager> ();
	}

	static Text Label (string name) {
		return new GameObject (name).AddComponent<Text> ();
	}

	/// <summary>
	/// Sonman.play_sound indexes clips by the Sonnore value, so the buy clip must sit at index 0.
	/// </summary>
	static void Sounds () {
		Sonman son = new GameObject ("Sonman").AddComponent<Sonman> ();
		son.source = son.gameObject.AddComponent<AudioSource> ();
		son.clips = new [] { new AudioClip { name = "buy" } };
	}

	public static Addme Ads () {
		// Every builder starts with Host.Reset, which drops the previous scene's objects, trigger
		// pairs, pending coroutines, time and mouse state.
		Host.Reset ();
		Manager ();
		return new GameObject ("Addme").AddComponent<Addme> ();
	}

	static Calcul_trajectoire Ball (Vector3 at, Vector3 direction) {
		GameObject ball = Place ("ball", at);
		Calcul_trajectoire path = ball.AddComponent<Calcul_trajectoire> ();
		path.ball = ball.AddComponent<Ballon> ();
		path.ball.direction = direction;
		path.Strength = 250;
		return path;
	}

	public static Calcul_trajectoire Trajectory () {
		Host.Reset ();
		Calcul_trajectoire path = Ball (Vector3.zero, Vector3.right);
		path.sightLine = path.gameObject.AddComponent<LineRenderer> ();
		// 1 << 8 is 256, the mask for layer 8 alone, and only the wall is on that layer.
		path.layer = 1 << 8;
		// With the default unit box, the wall spans x 4.5 to 5.5 at the ball's height, across the
		// ball's +x heading.
		GameObject wall = Place ("wall", new Vector3 (5, 0, 0));
		wall.layer = 8;
		wall.AddComponent<BoxCollider> ();
		return path;
	}

	public static CoolDownTiming Timer () {
		Host.Reset ();
		GameObject timer = new GameObject ("timer");
		timer.AddComponent<Text> ();
		return timer.AddComponent<CoolDownTiming> ();
	}

	public static DiskPlayer Disk () {
		Host.Reset ();
		GameObject ball = new GameObject ("ball");
		ball.tag = "Loot";
		// The ball is tagged Loot and has a trigger box, so touching a player's box sends trigger
		// messages to both objects.
		ball.AddComponent<BoxCollider> ().isTrigger = true;
		ball.AddComponent<Ballon> ().speed = 10;
		DiskPlayer human = Player ("human", Vector3.zero, Vector3.forward);
		// Only the human gets a botTarget; the bot at z 10 faces back toward it and is marked
		// ibot.
		human.botTarget = Player ("bot", new Vector3 (0, 0, 10), -Vector3.forward).transform;
		human.botTarget.GetComponent<DiskPlayer> ().ibot = true;
		return human;
	}

	static DiskPlayer Player (string name, Vector3 at, Vector3 facing) {
		GameObject p = Place (name, at);
		p.transform.rotation = Quaternion.LookRotation (facing);
		p.AddComponent<BoxCollider> ();
		DiskPlayer d = p.AddComponent<DiskPlayer> ();
		// The follower sits one unit ahead along the facing and, as a child, keeps that offset
		// while the player moves.
		d.follower = Place (name + " follower", at + facing, p.transform).transform;
		return d;
	}

	public static GameObject Checkpoints () {
		Host.Reset ();
		new GameObject ("easy").AddComponent<easy> ().txt_end = Label ("end");
		for (int i = 1; i <= 3; i++) {
			GameObject check = Place ("check" + i, new Vector3 (0, 0, 5 * i));
			check.AddComponent<BoxCollider> ().isTrigger = true;
			check.AddComponent<EndCheck> ();
		}
		GameObject player = new GameObject ("player");
		player.tag = "Player";
		// The box is on the child body, so trigger messages go to body and name its collider,
		// while the Player tag sits on the parent.
		Place ("body", Vector3.zero, player.transform).AddComponent<BoxCollider> ();
		return player;
	}

	public static FootBall_Gardien[] Keeper () {
		Host.Reset ();
		Manager ();
		new GameObject ("team").AddComponent<FootBall_Team> ().ready = true;
		Ball (new Vector3 (0, 0, 20), -Vector3.right);
		// The order matters: Program takes index 0 as the keeper, 1 as the mate on the same team
		// and 2 as the bot.
		return new [] { Gardien ("keeper", new Vector3 (-10, 0, 0), 0), Gardien ("mate", new Vector3 (-5, 0, 3), 0), Gardien ("bot", new Vector3 (10, 0, 0), 1) };
	}

	static FootBall_Gardien Gardien (string name, Vector3 at, int team) {
		GameObject k = Place (name, at);
		// Team 0 faces +x and team 1 faces -x; iambot is true only for team 1.
		k.transform.rotation = Quaternion.LookRotation (team == 0 ? Vector3.right : -Vector3.right);
		k.AddComponent<Rigidbody> ();
		// The Animator sits on a child, so GetComponent on the keeper itself does not find it.
		Place (name + " body", at, k.transform).AddComponent<Animator> ();
		FootBall_Gardien g = k.AddComponent<FootBall_Gardien> ();
		g.int_team = team;
		g.iambot = team == 1;
		return g;
	}

	public static Ineed Shop () {
		Host.Reset ();
		Manager ().inlevel = 2;
		new GameObject ("easy").AddComponent<easy> ().txt_end = Label ("end");
		Sounds ();
		GameObject shop = Place ("shop", new Vector3 (0, 0, -10));
		shop.AddComponent<BoxCollider> ().isTrigger = true;
		Ineed need = shop.AddComponent<Ineed> ();
		need.canvas = new GameObject ("canvas").transform;
		Sprite[] sprites = { new Sprite { name = "apple" }, new Sprite { name = "bread" }, new Sprite { name = "milk" } };
		for (int i = 0; i < 4; i++) {
			// i % 3 gives apple, bread, milk, apple, so two buttons share the apple sprite; the
			// items sit at x 0, 2, 4 and 6 under canvas.
			GameObject item = Place (sprites [i % 3].name, new Vector3 (2 * i, 0, 0), need.canvas);
			item.AddComponent<Image> ().sprite = sprites [i % 3];
			item.AddComponent<Button> ();
			item.AddComponent<BoxCollider> ();
		}
		for (int i = 0; i < 6; i++) {
			GameObject slot = new GameObject ("slot" + i);
			need.listneed.Add (slot.AddComponent<Image> ());
			slot.SetActive (false);
		}
		need.txt_price = Label ("price");
		need.txt_money = Label ("money");
		return need;
	}

	public static Utilise Training () {
		Host.Reset ();
		Manager ().perso.Add (new GameManager.stat { atk = 95, def = 3, speed = 50, nitro = 50 });
		GameObject player = new GameObject ("player");
		player.AddComponent<NavMeshAgent> ();
		player.AddComponent<BoxCollider> ();
		Place ("body", Vector3.zero, player.transform).AddComponent<Animator> ();
		new GameObject ("easy").AddComponent<easy> ().iam = player;
		Sounds ();
		GameObject spot = Place ("spot", new Vector3 (0, 0, 5));
		spot.AddComponent<BoxCollider> ().isTrigger = true;
		Utilise use = spot.AddComponent<Utilise> ();
		use.bt = new GameObject ("button").AddComponent<Button> ();
		use.go_here = Place ("bench", new Vector3 (3, 0, 5)).transform;
		use.off = Vector3.up;
		use.wait = 1;
		use.action = "lift";
		use.atk = 10;
		use.def = -5;
		use.ready = true;
		return use;
	}

	public static Mesh Colour () {
		Host.Reset ();
		GameObject g = new GameObject ("mesh");
		Mesh mesh = g.AddComponent<MeshFilter> ().mesh;
		mesh.vertices = new Vector3[3];
		mesh.colors = new [] { Color.white, Color.white, new Color (0.5f, 0.5f, 0.5f) };
		// AddComponent has already run Awake by now, so the new keys are seen only from Start on.
		g.AddComponent<Vertex_Random_Color> ().grad.colorKeys = new [] { new GradientColorKey (new Color (1, 0, 0), 0), new GradientColorKey (Color.blue, 1) };
		return mesh;
	}
}
