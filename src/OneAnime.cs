/*
 * Once play is set, shows the breakAnime sprites in turn over animeTime seconds and then sets
 * finish; while it waits, waitOneFrame shows the first sprite.
 */
using UnityEngine;

public class OneAnime : MonoBehaviour {
	public Sprite[] breakAnime;
	public bool play;
	public float animeTime=1;
	float animeCnt;
	public bool finish;
	public bool waitOneFrame;
	SpriteRenderer sprite;
	// Use this for initialization
	void Start () {
		sprite = GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (play&&!finish) {
			animeCnt += Time.deltaTime;
			if (animeCnt >= animeTime) {
				finish = true;
			} else {
				// Each sprite gets an equal share of animeTime: with 4 sprites, animeTime 1 and
				// animeCnt 0.6, 0.6 / 0.25 = 2.4 gives index 2.
				sprite.sprite = breakAnime[(int)((animeCnt / (animeTime / breakAnime.Length))%breakAnime.Length)];
			}
		}
		if (waitOneFrame&&!play&&!finish) {
			sprite.sprite = breakAnime [0];
		}
	}
}
