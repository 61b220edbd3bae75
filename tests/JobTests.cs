/*
 * xUnit tests that drive the game's components through the host stubs. Each test builds a scene
 * with Scenes, advances it with Host.Frame or Host.Run, and then checks component state and the
 * console lines captured in log. Input.mouse is toggled to press and release the button. The tests
 * share the redirected console and singletons such as GameManager.me and easy.me, so parallel runs
 * are switched off.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class JobTests {
	/// <summary>
	/// Collects everything the code under test writes to the console, so Said can count messages.
	/// </summary>
	readonly StringWriter log = new StringWriter ();

	public JobTests () {
		Console.SetOut (log);
	}

	/// <summary>
	/// Counts occurrences of a substring in the captured output: n matches split the text into n+1
	/// pieces. It matches inside longer lines too, so "requested" also counts "interstitial
	/// requested".
	/// </summary>
	int Said (string what) {
		return log.ToString ().Split (what).Length - 1;
	}

	/// <summary>
	/// One frame with the button held and then one with it up, so code watching for a release sees
	/// exactly one.
	/// </summary>
	static void Release () {
		Input.mouse = true;
		Host.Frame ();
		Input.mouse = false;
		Host.Frame ();
	}

	/// <summary>
	/// Teleports the object and runs a frame, so triggers and position checks see the new place.
	/// </summary>
	static void Walk (GameObject who, Vector3 to) {
		who.transform.position = to;
		Host.Frame ();
	}

	[Fact]
	public void Ads_reward_the_video_and_request_the_next_ads () {
		Addme ads = Scenes.Ads ();
		Host.Frame ();
		ads.ShowRewardVideo ();
		Assert.Equal (5000, GameManager.me.money);
		Assert.True (ads.IsRewardedVideoAdReady);
		// Two loads: the initial one and another requested after the reward was paid.
		Assert.Equal (2, Said ("video loaded"));
		ads.Show_Add ();
		Assert.Equal (1, Said ("interstitial shown"));
		// The callback builds a fresh Addme for the new scene. Three interstitial requests are
		// counted in total, and the next reward adds another 5000 to the same money, for 10000.
		SceneManager.LoadScene ("next", () => ads = new GameObject ("Addme").AddComponent<Addme> ());
		Assert.Equal (3, Said ("interstitial requested"));
		Host.Frame ();
		ads.ShowRewardVideo ();
		Assert.Equal (10000, GameManager.me.money);
	}

	[Fact]
	public void Ads_before_init_request_nothing () {
		Scenes.Ads ().Load_Add ();
		Assert.Equal (1, Said ("Addme _ Addmob Is inited false"));
		Assert.Equal (0, Said ("requested"));
	}

	[Fact]
	public void Trajectory_steps_to_the_wall_and_bounces () {
		Calcul_trajectoire path = Scenes.Trajectory ();
		Host.Frame ();
		// Unit steps from x=0 reach 4. The wall hit at 4.5 is stored as a point, and later steps
		// run back from it: 3.5, 2.5.
		Assert.Equal (new [] { 0, 1, 2, 3, 4, 4.5, 3.5, 2.5 }, path.segments.Take (8).Select (p => Math.Round (p.x, 3)));
		Assert.All (path.segments, p => Assert.Equal (0, p.y));
		Assert.Same (path.segments, path.ball.segments);
		Assert.Equal ("wall", path.hitObject.name);
		LineRenderer line = path.sightLine;
		// The sight line starts at the second point, and its colour fades to alpha 0 at the end.
		Assert.Equal (path.segments.Skip (1), line.positions);
		Assert.Equal ((1f, 1f, 1f, 0f), (line.startColor.g, line.startColor.a, line.endColor.b, line.endColor.a));
	}

	[Fact]
	public void Trajectory_rules () {
		Calcul_trajectoire path = Scenes.Trajectory ();
		path.Max_Collide = 1;
		Host.Frame ();
		// With one collision allowed, the line starts at index 5, which is the hit point 4.5.
		Assert.Equal (path.segments.Skip (5), path.sightLine.positions);
		// On layer 9 the wall is not hit, so the path runs straight on, with point 19 at x=19.
		path.hitObject.gameObject.layer = 9;
		Host.Frame ();
		Assert.Null (path.hitObject);
		Assert.Equal (19, path.segments [19].x, 3);
		path.use_gravity = true;
		Host.Frame ();
		Assert.True (path.segments [1].y < 0);
		path.ball.direction = Vector3.zero;
		Host.Frame ();
		// A zero direction collapses every point to the origin.
		Assert.All (path.segments, p => Assert.Equal (Vector3.zero, p));
	}

	[Theory]
	[InlineData (true, false, "02:05")]
	[InlineData (false, false, "05")]
	[InlineData (false, true, "55")]
	public void Timer_shows_the_time_since_start (bool draw_minute, bool grow, string shown) {
		CoolDownTiming timer = Scenes.Timer ();
		timer.draw_minute = draw_minute;
		timer.grow = grow;
		Host.Frame ();
		// 125.7 s is 2 min 5 s: "02:05" with minutes shown, "05" without.
		Host.Run (125.7f);
		Assert.Equal (shown, timer.GetComponent<Text> ().text);
	}

	[Fact]
	public void Disk_human_shoots_at_the_bot_which_shoots_back () {
		DiskPlayer human = Scenes.Disk ();
		Host.Frame ();
		Ballon ball = human.ball;
		Assert.Same (human.follower.gameObject, ball.follow);
		Release ();
		Assert.Null (ball.follow);
		// The shot goes along +z with a boost of 1.2. By 0.8 s the bot has caught it and thrown it
		// back along -z.
		Assert.Equal ((1f, 1.2f), ((float)Math.Round (ball.direction.z, 3), ball.boost));
		Host.Run (0.8f);
		Assert.True (human.botTarget.GetComponent<DiskPlayer> ().trow);
		Assert.True (ball.direction.z < 0);
	}

	[Fact]
	public void Disk_catches_within_2_on_the_ground_but_not_just_after_a_shot () {
		DiskPlayer human = Scenes.Disk ();
		Ballon ball = UnityEngine.Object.FindObjectOfType<Ballon> ();
		ball.speed = 0;
		// Zero speed keeps the ball in place. At z=2.1 it is not caught; at 1.9 it is.
		ball.transform.position = new Vector3 (0, 5, 2.1f);
		Release ();
		Assert.Null (ball.follow);
		Assert.False (human.trow);
		ball.transform.position = new Vector3 (0, 5, 1.9f);
		Release ();
		Assert.True (human.trow);
		// The thrower cannot take the ball back at 0.2 s, but it is following him again 0.3 s
		// after the shot.
		Host.Run (0.2f);
		Assert.Null (ball.follow);
		Host.Run (0.1f);
		Assert.Same (human.follower.gameObject, ball.follow);
	}

	[Theory]
	[InlineData ("Player", "ALLCHECK", 0)]
	[InlineData ("Untagged", "", 3)]
	public void Checkpoints_hide_as_the_player_passes (string tag, string end, int left) {
		GameObject player = Scenes.Checkpoints ();
		player.tag = tag;
		for (int z = 5; z <= 15; z += 5) {
			// The end text stays empty until the last of the three checkpoints is passed, and only
			// a Player-tagged object hides them.
			Assert.Equal ("", easy.me.txt_end.text);
			Walk (player, new Vector3 (0, 0, z));
		}
		Assert.Equal (left, GameObject.FindGameObjectsWithTag ("Fast").Length);
		Assert.Equal (end, easy.me.txt_end.text);
	}

	[Fact]
	public void Keeper_Runne_tracks_the_ball () {
		FootBall_Gardien keeper = Scenes.Keeper () [0];
		Host.Frame ();
		keeper.ff = foot.Runne;
		Host.Frame ();
		// Runne aims at the ball's x and z with y flattened to 0. The velocity eases toward the
		// target (0.3 on z), and Vertical mirrors that z velocity.
		Assert.Equal (new Vector3 (-10, 0, 4.5f), keeper.Target.position);
		Assert.Equal (0.3, keeper.rig.velocity.z, 4);
		Assert.Equal (keeper.rig.velocity.z, keeper.meca.GetFloat ("Vertical"));
		Assert.True (keeper.meca.GetBool ("miroir"));
		Assert.True (keeper.meca.GetFloat ("magnitude") > 0);
		Walk (keeper.ballon.gameObject, new Vector3 (-9.5f, 2, 0));
		Assert.Equal (new Vector3 (-9.5f, 0, 0), keeper.Target.position);
		Assert.Equal (0.06, keeper.rig.velocity.x, 3);
	}

	[Fact]
	public void Keeper_kicks_and_throws_at_half_the_animation () {
		FootBall_Gardien[] keepers = Scenes.Keeper ();
		FootBall_Team team = UnityEngine.Object.FindObjectOfType<FootBall_Team> ();
		Host.Frame ();
		Ballon ball = keepers [0].ballon;
		Vector3 direction = ball.direction;
		keepers [0].ff = foot.Goalkick;
		// At 0.4 s the kick animation plays and the ball is untouched. By 0.6 s it has been sent
		// along +x, every keeper is back in Runne, and the kicker is WhoPlay.
		Host.Run (0.4f);
		Assert.True (keepers [0].meca.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.SoccerPassHeavy"));
		Assert.Equal (direction, ball.direction);
		Host.Run (0.2f);
		Assert.Equal (1, ball.direction.x, 3);
		Assert.Same (keepers [0], team.WhoPlay);
		Assert.All (keepers, k => Assert.Equal (foot.Runne, k.ff));
		team.Set_All (foot.off);
		keepers [1].ff = foot.Touche;
		Host.Run (0.6f);
		Assert.True (keepers [1].meca.GetCurrentAnimatorStateInfo (0).IsName ("SoccerKeeperThrow"));
		// The throw sends the ball with z twice its x.
		Assert.Equal (2, ball.direction.z / ball.direction.x, 1);
		Assert.Same (keepers [1], team.WhoPlay);
		Assert.All (keepers, k => Assert.Equal (foot.Runne, k.ff));
	}

	[Fact]
	public void Keeper_jumps_once_per_1_25_s_at_a_ball_of_the_other_team () {
		FootBall_Gardien[] keepers = Scenes.Keeper ();
		FootBall_Gardien keeper = keepers [0];
		FootBall_Team team = UnityEngine.Object.FindObjectOfType<FootBall_Team> ();
		team.WhoPlay = keepers [1];
		Host.Frame ();
		// No jump while a keeper at index 1 holds the ball; one holding index 2 triggers it.
		keeper.TryJump ();
		Assert.Equal (0, Said ("TRY JUMMP"));
		team.WhoPlay = keepers [2];
		keeper.TryJump ();
		Vector3 landing = keeper.check_jump ();
		landing.y = 0;
		Host.Run (0.3f);
		// Two calls 0.3 s apart log only one jump, and the target is lifted above 100 while it
		// lasts. After 0.6 s the target settles on check_jump's point with y=0, and a call 1.6 s
		// after the first logs again.
		keeper.TryJump ();
		Assert.Equal (1, Said ("TRY JUMMP"));
		Assert.True (keeper.Target.position.y > 100);
		Host.Run (0.3f);
		Assert.Equal (landing, keeper.Target.position);
		Host.Run (1);
		keeper.TryJump ();
		Assert.Equal (2, Said ("TRY JUMMP"));
		Host.Run (0.2f);
		// Resest brings both the target and the body back to start_pos within 0.5 s.
		keeper.Resest ();
		Host.Run (0.5f);
		Assert.Equal (keeper.start_pos, keeper.Target.position);
		Assert.Equal (keeper.start_pos, keeper.transform.position);
	}

	[Fact]
	public void Keeper_Controle_fills_wood_while_held () {
		FootBall_Gardien keeper = Scenes.Keeper () [0];
		GameManager.me.wood = 50;
		Input.mouse = true;
		for (int i = 0; i < 150; i++) {
			keeper.Controle ();
			Host.Frame ();
			// The preset 50 is replaced: wood counts 1 per held frame from 1 and stops at 100.
			Assert.Equal (Math.Min (i + 1, 100), GameManager.me.wood);
		}
		Input.mouse = false;
		keeper.Controle ();
		// Releasing sets shoot, which clears within 1.1 s.
		Assert.True (keeper.shoot);
		Host.Run (1.1f);
		Assert.False (keeper.shoot);
	}

	static Ineed Shop () {
		Ineed need = Scenes.Shop ();
		Host.Run (0.2f);
		// The prices and the three-item list are ready 0.2 s after the scene starts.
		Assert.Equal (new [] { 23, 13, 7, 29 }, need.Price);
		Assert.Equal (new [] { "bread", "apple", "bread" }, need.img_need.Select (s => s.name));
		return need;
	}

	static void Buy (Ineed need, int item) {
		need.button [item].GetComponent<Button> ().onClick.Invoke ();
	}

	[Fact]
	public void Shop_buying_the_list_at_its_cheapest_wins () {
		Ineed need = Shop ();
		// The money equals the list bought at the cheapest buttons: button 1 at 13 twice and
		// button 0 at 23.
		Assert.Equal (13 + 23 + 13, need.money);
		Assert.Equal (3, need.listneed.Count (s => s.gameObject.activeSelf));
		Buy (need, 1);
		Assert.Equal (1, Said ("sound buy"));
		Assert.False (need.button [1].gameObject.activeSelf);
		// 49-13 leaves 36 and two open needs. Button 1 is hidden for under 1 s after use.
		Assert.Equal ((36, 2), (need.money, need.listneed.Count (s => s.gameObject.activeSelf)));
		Host.Run (1);
		Assert.True (need.button [1].gameObject.activeSelf);
		Buy (need, 0);
		Buy (need, 1);
		Assert.Equal ("you Win", easy.me.txt_end.text);
		Assert.True (easy.me.youwin);
	}

	[Fact]
	public void Shop_wrong_items_spend_until_the_money_is_gone_and_the_counter_shows_prices () {
		Ineed need = Shop ();
		// A button dragged onto the counter shows its own price, 29.
		Walk (need.button [3].gameObject, need.transform.position);
		Assert.Equal ("29", need.txt_price.text);
		// Six wrong buys at 7 leave 49-42=7 with the list intact. A seventh empties the money and
		// the game is lost.
		for (int i = 0; i < 6; i++) {
			Buy (need, 2);
		}
		Assert.Equal ((7, 3, ""), (need.money, need.img_need.Count, easy.me.txt_end.text));
		Buy (need, 2);
		Assert.Equal ("you lose", easy.me.txt_end.text);
		Assert.False (easy.me.youwin);
	}

	[Fact]
	public void Training_adds_the_spot_stats_and_returns_the_player () {
		Utilise spot = Scenes.Training ();
		GameObject player = easy.me.iam;
		NavMeshAgent agent = player.GetComponent<NavMeshAgent> ();
		Host.Frame ();
		Walk (player, spot.transform.position);
		spot.bt.onClick.Invoke ();
		Assert.False (spot.bt.gameObject.activeSelf);
		// Using the spot stops the agent at once. On the next frame it is disabled, and the player
		// is moved to (3,1,5).
		Assert.True (agent.isStopped);
		Host.Frame ();
		Assert.False (agent.enabled);
		Assert.Equal (new Vector3 (3, 1, 5), player.transform.position);
		Host.Run (1);
		GameManager.stat perso = GameManager.me.perso [0];
		// After 1 s the spot's stats have been added and the score is 1. The player stands idle
		// back on the spot, with the agent enabled again.
		Assert.Equal ((100, 0, 50, 50, 1), (perso.atk, perso.def, perso.speed, perso.nitro, easy.me.score));
		Assert.Equal (1, Said ("sound buy at"));
		Assert.True (player.GetComponentInChildren<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("idle"));
		Assert.Equal (spot.transform.position, player.transform.position);
		Assert.True (agent.enabled);
	}

	[Fact]
	public void Training_spot_answers_the_player_only_when_ready () {
		Utilise spot = Scenes.Training ();
		GameObject other = Scenes.Place ("other", Vector3.zero);
		other.AddComponent<BoxCollider> ();
		// Leaving and re-entering makes the trigger fire again, and the button state is then read.
		bool Enter (GameObject who) {
			Walk (who, Vector3.zero);
			Walk (who, spot.transform.position);
			return spot.bt.gameObject.activeSelf;
		}
		Assert.False (Enter (other));
		Assert.True (Enter (easy.me.iam));
		Walk (easy.me.iam, Vector3.zero);
		Assert.False (spot.bt.gameObject.activeSelf);
		Assert.True (Enter (easy.me.iam));
		spot.bt.onClick.Invoke ();
		Host.Run (2);
		// The spot stays closed 2 s after use and opens again by 3.1 s.
		Assert.False (Enter (easy.me.iam));
		Host.Run (1.1f);
		Assert.True (Enter (easy.me.iam));
	}

	[Fact]
	public void Colour_tints_every_vertex_with_one_gradient_colour () {
		Mesh mesh = Scenes.Colour ();
		Host.Frame ();
		Color tint = mesh.colors [0];
		Assert.Equal (tint, mesh.colors [1]);
		// Two vertices share a tint with r+b=1 and g=0. The third has half that red, and a new
		// scene picks a different tint.
		Assert.Equal ((1, 0), (Math.Round (tint.r + tint.b, 4), tint.g));
		Assert.Equal (tint.r / 2, mesh.colors [2].r, 4);
		Scenes.Colour ();
		Host.Frame ();
		Assert.NotEqual (tint, UnityEngine.Object.FindObjectOfType<MeshFilter> ().mesh.colors [0]);
	}
}
