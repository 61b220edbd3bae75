/*
 * Keeps money, wood, level and per-character stats, reached through me, which the latest instance
 * to run Awake sets; Give_money adds gold_bonus to money.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	static public GameManager me {
		get; private set;
	}
	public int gold_bonus;
	public int money;
	public int wood;
	public int inlevel;
	public int inperso;
	public List<stat> perso;

	[System.Serializable]
	public class stat {
		public int atk;
		public int def;
		public int speed;
		public int nitro;
	}

	void Awake () {
		me = this;
	}

	public void Give_money () {
		money += gold_bonus;
	}
}
