/*
 * Timed gold-grab minigame. A pointer spins one full turn over five seconds while each tap on
 * qiangjinbi adds 20 gold and counts a click. The round ends either when the spin completes
 * (endType 0, showing the gold collected) or early when taps outpace the SaveData.miao counter
 * (endType 1, which instead offers a fixed 2300 pack through billing). The static type set by the
 * opener decides whether closing returns to the win panel or the lose screen.
 */
using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;

    public class qiangjinbiScript : MonoBehaviour {

	/// <summary>
	/// 0 resumes the win panel and 1 opens the lose screen; any other value only destroys this
	/// panel.
	/// </summary>
	public static int type;
        private static qiangjinbiScript _instance;

        public static qiangjinbiScript Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new qiangjinbiScript();
                }
                return _instance;
            }
        }

        public void Awake()
        {
            _instance = this;
        }
        
        public GameObject goldClose;
        public GameObject goldStr1;
        public GameObject goldStr2;
        public GameObject goldStr3;
        public GameObject goldLingqu;
        public GameObject goldQueding;
        public Image zhizhen;
        public Text goldNumText;
        public int goldNum;
        public GameObject goldPrice;
        public ParticleSystem baojinbi;
        /// <summary>
        /// SaveData.miao captured on Start, used as the baseline for the early-end check in Update.
        /// </summary>
        private int miao;
        private int dianjicishu;
        private int endType;

        void Start()
        {
            miao = SaveData.miao;
            dianjicishu = 0;
            endType = 0;
            goldClose.SetActive(false);
            goldStr1.SetActive(true);
            goldStr2.SetActive(false);
            goldStr3.SetActive(false);
            goldLingqu.SetActive(true);
            goldQueding.SetActive(false);
            goldPrice.SetActive(false);
            goldNum = 0;
            goldNumText.text = "x" + 0;

            // goldClose was just deactivated above, so the spin always starts here.
            if (!goldClose.activeSelf)
            {
                zhizhen.transform.DOLocalRotate(new Vector3(0, 0, -360), 5, RotateMode.FastBeyond360).OnComplete(goldTimeEnd);
            }
        }

        void Update()
        {
			if (!goldClose.activeSelf)
			{
				// The early end fires once SaveData.miao has advanced past the baseline and taps
				// reach 1.5 per unit of advance. For example, after an advance of 2, 3 taps
				// trigger it. Once goldClose is active this check stops.
				if(SaveData.miao>miao&&dianjicishu>=(SaveData.miao-miao)*1.5f){
					endType = 1;
					goldTimeEnd();
				}
			}
        }

        public void close(bool boo)
        {
            if (boo)
            {
                Music.Instance().playSound("sg_click");
            }
            Destroy(gameObject);
			// Unity delays Destroy until the end of the frame, so the branch below still runs.
			if(type == 0){
				WinScript.Instance.StartCoroutine(WinScript.Instance.open());
			}else if(type== 1){
				GameHUDControl.Instance.openLose();
			}
        }
        public void qiangjinbi()
        {
            goldNum += 20;
            goldNumText.text = "x" + goldNum;
			dianjicishu ++;
			baojinbi.Play();
        }

        private void goldTimeEnd()
        {
            if(endType == 0){
                goldClose.SetActive(true);
                goldStr1.SetActive(false);
                goldStr2.SetActive(true);
                goldLingqu.SetActive(false);
                goldQueding.SetActive(true);
                goldNumText.text = "x" + goldNum;
            }else{
                goldClose.SetActive(true);
                goldStr1.SetActive(false);
                goldStr3.SetActive(true);
                goldLingqu.SetActive(false);
                goldQueding.SetActive(true);
                goldPrice.SetActive(true);
                goldNumText.text = "x" + 2300;
            }
        }

        public void buyGold()
        {
            // endType 0 only closes the panel; endType 1 starts billing for product 2.
            if(endType==0){
            close(false); 
            }else{
                SdkControl.onBilling(2);
            }
        }
        public void buyOK()
        {
            // The coroutine runs on the HUD instance so that it keeps going after close destroys
            // this panel.
            GameHUDControl.Instance.StartCoroutine(GameData.addItem(1, GameData.diamond[2].num, 0, true));
			close(false);
        }
}
