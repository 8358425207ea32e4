/*
 * Turns four shared direction flags, set through Down and Up, into per-instance held, first-press
 * and repeat signals once per LateUpdate. isKey is static and shared by all instances, while each
 * enabled instance keeps its own timers and result arrays. After being enabled or disabled, an
 * instance ignores input until all four keys are released. MoveIndex then uses the left and right
 * first-press signals to step an index that is either clamped or wrapped.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class Key2 : MonoBehaviour {

	const float waitTime = 0.6f;//渡すとそっからrepeat入力
	bool initFlag;
	public bool isNoPPP_U = true;
	public bool isNoPPP_D = true;
	public bool isNoPPP_L = true;
	public bool isNoPPP_R = true;
	public enum Type {
		u, d, l, r
	};
	float[] keyCnt = new float [4];
	float[] keyCntPPP = new float [4];
	[HideInInspector]
	public bool[] keyOne = new bool [4];
	[HideInInspector]
	public bool[] keyPush = new bool [4];
	static bool[] isKey = new bool[4];
	static public bool[] isKeyUpMoment = new bool[4];
	/// <summary>
	/// OnEnable and OnDisable keep this list in step, and SetEnable toggles every instance in it
	/// other than the one passed in.
	/// </summary>
	static List<Key2> active = new List<Key2>();
	public static void InitKey()
	{
		isKey = new bool[4];
		isKeyUpMoment = new bool[4];
	}
	static public void SetEnable(Key2 main, bool set)
	{
		// Iterates a copy because disabling an instance runs its OnDisable, which removes it from
		// active during the loop.
		Key2[] key2 = active.ToArray();
		for (int i = 0; i < key2.Length; i++) {
			print (key2[i].name);
			if (main == key2[i]) {
				continue;
			}
			key2[i].enabled = set;
		}
	}
	static public List<Key2> GetEnable()
	{
		return new List<Key2> (active);
	}
	void OnDisable()
	{
		for (int i = 0; i < 4; i++) {
			keyCnt [i] = 0;
			keyCntPPP[i] = 0;
			keyOne [i] = false;
			keyPush[i] = false;
		}
		initFlag = true;

		if (active.Contains (this)) {
			active.Remove (this);
		}
	}
	void OnEnable()
	{
		for (int i = 0; i < 4; i++) {
			keyCnt [i] = 0;
			keyCntPPP[i] = 0;
			keyOne [i] = false;
			keyPush[i] = false;
		}
		initFlag = true;
		if (active.Contains (this)) {
			active.Remove (this);
		}
		active.Add (this);
	}
	public bool GetKeyU()
	{
		return keyOne[0];
	}
	public bool GetKeyD()
	{
		return keyOne[1];
	}
	public bool GetKeyL()
	{
		return keyOne[2];
	}
	public bool GetKeyR()
	{
		return keyOne[3];
	}
	public bool GetKeyAll()
	{
		return keyOne[0] || keyOne[1] || keyOne[2] || keyOne[3];
	}
	public void SetKeyU()
	{
		keyOne[0] = true;
	}

	void LateUpdate()
	{
		for (int i = 0; i < 4; i++) {
			// Every enabled instance clears these shared flags, so an Up moment lasts only until
			// the next LateUpdate of any instance.
			isKeyUpMoment [i] = false;
		}

		// A key still held from before enabling produces no keyOne until all keys have been
		// released once.
		if (initFlag) {
			int num = 0;
			for (int i = 0; i < 4; i++)
			{
				if ( isKey[i] )
				{
					num++;
				}
			}
			if (num == 0) {
				initFlag = false;
			}
			return;
		}

		// おされているとき
		for (int i = 0; i < 4; i++)
		{
			// 押下してるとき
			if ( isKey[i] )
			{
				// 最初の押下
				if (keyCnt [i] == 0) {
					keyOne [i] = true;
				} else {
					keyOne [i] = false;
				}
				keyCnt[i] += Time.unscaledDeltaTime;
				keyPush [i] = true;
			}
			else {
				keyCnt [i] = 0;
				keyOne [i] = false;
				keyPush [i] = false;
			}

			// リピート抑制の設定
			bool isPPP = false;
			// The index follows the Type order u, d, l, r.
			if (i == 0) {
				isPPP = isNoPPP_U;
			}
			if (i == 1) {
				isPPP = isNoPPP_D;
			}
			if (i == 2) {
				isPPP = isNoPPP_L;
			}
			if (i == 3) {
				isPPP = isNoPPP_R;
			}
			if (!isPPP)
			{
				// 一定時間押しっぱなしの処理
				if (keyCnt [i] > waitTime) {
					keyCntPPP [i] += Time.unscaledDeltaTime;
				}

				// waitTime秒以降は0.15秒ごとににキータイプごとにOneを入れる。
				// 連続してONにしないために0でreSetする。
				if (keyCntPPP [i] > 0.15f) {
					keyCntPPP[i] = 0;

					if (isKey[i]) {
						keyOne [i] = true;
					}
				}
			}
		}
	}
	public bool MoveIndex(ref int index, int max, bool loop = false)
	{
		// Leaves index unchanged while the instance waits for all keys to be released.
		if (initFlag) {
			return false;
		}
		bool ret = false;
		if (keyOne[2]) {
			index -= 1;
			ret = true;
		}
		// If left and right both fire in the same frame, they cancel out, but the method still
		// returns true.
		if (keyOne[3]) {
			index += 1;
			ret = true;
		}
		IndexMinMax (ref index, max, loop);
		return ret;
	}
	/// <summary>
	/// Without loop, index is clamped to 0..max-1. With loop, -1 wraps to max-1 and max wraps to 0,
	/// so with max 5 an index of 5 becomes 0.
	/// </summary>
	public void IndexMinMax(ref int index, int max, bool loop = false) {
		if (!loop) {
			if (index <= 0) {
				index = 0;
			}
			if (index >= max) {
				index = max - 1;
			}
		} else {
			if (index <= -1) {
				index = max - 1;
			}
			if (index >= max) {
				index = 0;
			}
		}
	}

	static public void Down(Type type) {
		// While Info.ctrDont is true, presses are dropped, but releases are still recorded.
		if (Info.ctrDont) {
			return;
		}
		isKey [(int)type] = true;
	}
	static public void Up(Type type) {
		if (isKey [(int)type]) {
			isKeyUpMoment [(int)type] = true;
		}
		isKey [(int)type] = false;
	}
}
