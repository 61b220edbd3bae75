// The start: builds a job's scene, plays it as Unity would, acts as the player and prints what happens.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

void Say (string what) {
	Console.WriteLine ("-- " + what);
}

// The first argument names the scene; with none, the empty string falls through to the usage
// message.
switch (args.Length > 0 ? args [0] : "") {
case "ads":
	Addme ads = Scenes.Ads ();
	Host.Frame ();
	for (int i = 0; i < 2; i++) {
		ads.ShowRewardVideo ();
		Say ($"money {GameManager.me.money}, rewarded video ready {ads.IsRewardedVideoAdReady}");
	}
	ads.Show_Add ();
	// Changing scene drops every object not kept by DontDestroyOnLoad and sends it OnDestroy. The
	// lambda then builds the next scene's Addme, whose Awake runs before sceneLoaded fires.
	SceneManager.LoadScene ("next", () => new GameObject ("Addme").AddComponent<Addme> ());
	break;
case "trajectory":
	LineRenderer line = Scenes.Trajectory ().sightLine;
	Host.Frame ();
	Say ($"hitObject {line.GetComponent<Calcul_trajectoire> ().hitObject.name}, line from {line.startColor} to {line.endColor}: {string.Join (" ", line.positions)}");
	break;
case "timer":
	Text shown = Scenes.Timer ().GetComponent<Text> ();
	// This is set before the first frame, so Start and every Update already see it.
	shown.GetComponent<CoolDownTiming> ().draw_minute = true;
	// Each pass is one frame plus Run(0.98), which rounds to 49 frames: 50 frames of 0.02 s, so
	// one print per simulated second, and 62 prints cross the one-minute mark.
	for (int i = 0; i < 62; i++) {
		Host.Frame ();
		Say (shown.text);
		Host.Run (0.98f);
	}
	break;
case "disk":
	Scenes.Disk ();
	Ballon ball = UnityEngine.Object.FindObjectOfType<Ballon> ();
	for (int i = 0; i < 75; i++) {
		// The button is down only on pass 10, so GetMouseButtonDown is true during that frame and
		// GetMouseButtonUp during the next; 75 frames of 0.02 s make 1.5 s.
		Input.mouse = i == 10;
		Host.Frame ();
		Say ($"{Time.time:F2} s: ball at {ball.transform.position} held by {ball.follow?.name}, heading {ball.direction}");
	}
	break;
case "checkpoints":
	GameObject player = Scenes.Checkpoints ();
	// z 5, 10 and 15 put the player's body box on check1, check2 and check3 in turn, one frame
	// each.
	for (int z = 5; z <= 15; z += 5) {
		player.transform.position = new Vector3 (0, 0, z);
		Host.Frame ();
		Say ($"player at z {z}: {GameObject.FindGameObjectsWithTag ("Fast").Length} checkpoints left, end message \"{easy.me.txt_end.text}\"");
	}
	break;
case "keeper":
	FootBall_Gardien[] keepers = Scenes.Keeper ();
	FootBall_Gardien keeper = keepers [0];
	FootBall_Team team = UnityEngine.Object.FindObjectOfType<FootBall_Team> ();
	void Keeper (string step, float seconds) {
		Host.Run (seconds);
		Say ($"{step}: keeper {keeper.transform.position} target {keeper.Target.position}, {string.Join (" ", keepers.Select (k => k.ff))}, ball heading {keeper.ballon.direction}, WhoPlay {team.WhoPlay?.name}");
	}
	keeper.ff = foot.Runne;
	Keeper ("Runne", 1);
	keeper.ff = foot.Goalkick;
	Keeper ("Goalkick", 0.6f);
	keepers [1].ff = foot.Touche;
	Keeper ("mate's Touche", 0.6f);
	team.Set_All (foot.off);
	team.WhoPlay = keepers [2];
	keeper.TryJump ();
	Keeper ("TryJump toward " + keeper.check_jump (), 0.6f);
	keeper.Resest ();
	// Run(0) runs no frames, so this prints the state Resest left, with no time passing.
	Keeper ("Resest", 0);
	// Controle is called before each frame, with the button held for 30 frames and released on the
	// 31st, where GetMouseButtonUp is true.
	for (int i = 0; i < 31; i++) {
		Input.mouse = i < 30;
		keeper.Controle ();
		Host.Frame ();
	}
	Say ($"Controle held 30 frames: wood {GameManager.me.wood}, shoot {keeper.shoot}");
	break;
case "shop":
	Ineed need = Scenes.Shop ();
	Host.Run (0.2f);
	Say ("prices " + string.Join (" ", need.button.Select ((b, i) => b.sprite.name + " " + need.Price [i])));
	foreach (Sprite want in need.img_need.ToList ()) {
		// Of the buttons showing the wanted sprite, the cheapest is clicked; the scene has two
		// apple buttons, so price decides between them. First throws if no button shows it.
		need.button.Where (b => b.sprite == want).OrderBy (b => need.Price [need.button.IndexOf (b)]).First ().GetComponent<Button> ().onClick.Invoke ();
		Say ($"bought {want.name}: money {need.money}, left {string.Join (" ", need.img_need.Select (s => s.name))}");
	}
	break;
case "training":
	Utilise spot = Scenes.Training ();
	GameObject me = easy.me.iam;
	void Training (string step, Vector3 to, float seconds) {
		me.transform.position = to;
		Host.Run (seconds);
		Say ($"{step}: button {spot.bt.gameObject.activeSelf}, player {me.transform.position}, atk {GameManager.me.perso [0].atk} def {GameManager.me.perso [0].def}, score {easy.me.score}");
	}
	// Each step moves the player, runs frames and prints; 0.04 s is two frames, enough for the
	// player's box to have entered the spot's trigger.
	Training ("walked in", spot.transform.position, 0.04f);
	spot.bt.onClick.Invoke ();
	Training ("tapped", spot.transform.position, 0.02f);
	Training ("after the wait", me.transform.position, 1.1f);
	// Moved to the origin, the player's box no longer overlaps the spot's box at z 5, which ends
	// the trigger contact.
	Training ("2 s later", Vector3.zero, 2);
	Training ("walked in again", spot.transform.position, 0.02f);
	break;
case "colour":
	Mesh mesh = Scenes.Colour ();
	Host.Frame ();
	Say ("vertex colours " + string.Join (" ", mesh.colors));
	break;
default:
	Console.WriteLine ("usage: dotnet run --project example -- ads|trajectory|timer|disk|checkpoints|keeper|shop|training|colour");
	return 1;
}
return 0;
