/*
 * Plays the chains sprites as a reversible sequence: while pause is true Update steps chainCnt
 * forward one sprite every time + 1 frames, otherwise it steps back toward sprite 0 at the same
 * rate. Outside whale time on GameController_1_2 the forward steps stop at sprite 17, and
 * readyAnchor reports whether the end point for the current phase is reached. PlayerManager_1_2
 * sets pause and reads readyAnchor and chainCnt.
 */
using UnityEngine;

public class ChainAnimation : MonoBehaviour
{

	//Inspectorで設定する変数
	public Sprite[] chains;        // コマ送り用のスプライトのArray
	public int time = 10;          // コマ速
	public float dist = -0.19f;
	public int chainCnt;
	public bool pause;
	public bool readyAnchor;
	
	//内部変数
	private int counter = 0;
	private SpriteRenderer sprenderer;  //テクスチャ切り替え用
	public float initPosX;
    const int readyPoint = 14;
    const int disappearPonit = 17;



	void Start()
	{
		sprenderer = gameObject.GetComponent<SpriteRenderer>();
        initPosX = gameObject.transform.localPosition.x;
	}
    void updateChain()
    {
        if(pause)
        {
            Vector2 temp = gameObject.transform.parent.transform.position;
            temp.x += dist;
            gameObject.transform.parent.transform.position = temp;
        }
        else
        {
            Vector2 temp = gameObject.transform.parent.transform.position;
            temp.x -= dist;
            gameObject.transform.parent.transform.position = temp;
        }
        
    }
	//Updateはフレームごとの更新
	void Update()
	{
		//もし、pauseがtrueだったら
		if(pause)
		{
		
			if(chainCnt < chains.Length - 1)
			{
				counter += 1;
	        	// Counter has to pass time, so with time 10 it resets on its 11th step and the
	        	// sprite advances once every 11 frames.
	        	if(counter > time)
				{
					counter = 0;
					chainCnt += 1;
                    if (!SingletonMonoBehaviour<GameController_1_2>.Instance.wheleTime)
                    {
                        // Clamps chainCnt back to 17 on each step, so the shown sprite stays at 17
                        // even though counting goes on.
                        if (chainCnt >= disappearPonit)
                        {
                            chainCnt = disappearPonit;
                        }
                    }
				}
			}
		}else{
			if(chainCnt > 0)
			{
				counter -=1;
				if(counter < 0)
				{
					counter = time;
					chainCnt -=1;
				}
			}
		}
		sprenderer.sprite = chains[chainCnt];
        // Counter is reset to 0 on the frame a forward step lands, so the sound plays as the
        // sequence reaches sprite 14.
        if (chainCnt == readyPoint && pause && counter == 0)
        {
            SingletonMonoBehaviour<SEManager>.Instance.PlaySE("se_za");
        }

		// In whale time the anchor is ready only on the last sprite; otherwise it is ready from
		// sprite 17 on.
		if(SingletonMonoBehaviour<GameController_1_2>.Instance.wheleTime)
		{
			if(chainCnt == (chains.Length - 1))
			{
				readyAnchor = true;
			}else{
				readyAnchor = false;
			}
		}else
        {
            if(chainCnt >= disappearPonit)
            {
                readyAnchor = true;
            }else
            {
                readyAnchor = false;
            }
        }			
	}
}
