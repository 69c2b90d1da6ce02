/*
 * Points an on-screen arrow toward each of up to three gems in the level, for ten seconds after
 * setPlayAuxiliary is called. Each frame, once a one-second delay has passed, every remaining gem
 * gets an arrow type: 0–2 when it sits on the player's z layer, 3–5 when on a higher layer, 6–8
 * when on a lower one. Same-layer arrows are placed where the line from the screen centre to the
 * gem crosses the screen border, and are rotated by the angle that getScreenPos stores in the
 * shared angle field. Positions ease toward their targets during the first second, then snap;
 * GameHUDControl draws the arrows.
 */
using UnityEngine;

public class Organ_GemAuxiliary : MonoBehaviour
{
	public static Organ_GemAuxiliary Instance;

	[Header ("圆形")]
	public Transform Gem_0;

	[Header ("三角")]
	public Transform Gem_1;

	[Header ("菱形")]
	public Transform Gem_2;
	/// <summary>
	/// Holds the gems by index, in the order Gem_1, Gem_0, Gem_2; index i also selects arrow types
	/// i, 3+i and 6+i.
	/// </summary>
	private Transform[] Gems;

	/// <summary>
	/// True only when all three gem fields were assigned at Start; otherwise playback never starts.
	/// </summary>
	private bool isAuxiliary;

	//表示屏幕四个点的的角度
	private float angleRT;

	private float angleLT;
	private float angleLB;
	private float angleRB;
	/// <summary>
	/// Angle from the screen centre to the last off-screen gem, written by getScreenPos and read by
	/// getAngle, so getScreenPos must run first in each frame.
	/// </summary>
	private float angle;

	/// <summary>
	/// Corners of the 854x480 reference screen; they define the border edges that GetIntersection
	/// cuts against.
	/// </summary>
	private Vector2 v2_LB = new Vector2 (0, 0);
	private Vector2 v2_RB = new Vector2 (854, 0);
	private Vector2 v2_LT = new Vector2 (0, 480);
	private Vector2 v2_RT = new Vector2 (854, 480);

	private int SW = 854;
	private int SH = 480;

	//是否开始播放
	private bool isPlay;

	// 移动动画时间
	private float flashMoveTime;
	/// <summary>
	/// Seconds since playback started; Update does nothing until it reaches 1.
	/// </summary>
	private float upTime;

	// 整个播放时间
	private float playTime;
	/// <summary>
	/// Target arrow positions for other-layer gems, one row per gem index, as x then y.
	/// </summary>
	float[,] posUp_max = {
		{ 306, -26.3f },
		{ 343, -26.3f },
		{ 380, -26.3f }
	};
	float[,] posDown_max = {
		{ 306, 25.1f },
		{ 343, 25.1f },
		{ 380, 25.1f }
	};

	/// <summary>
	/// Current arrow positions; updataPos moves them toward their targets and initPos resets them.
	/// </summary>
	float[,] posUp = {
		{ 427, -240 },
		{ 427, -240 },
		{ 427, -240 }
	};
	float[,] posDown = {
		{ 427, 240 },
		{ 427, 240 },
		{ 427, 240 }
	};
	float[,] posMiddle = {
		{ 427, 240 },
		{ 427, 240 },
		{ 427, 240 }
	};

	/// <summary>
	/// Length of one guidance run, in seconds.
	/// </summary>
	float playTimeMax = 10F;

	#region 初始化

	public void Awake ()
	{
		Instance = this;
	}

	public void Start ()
	{
		isAuxiliary = true;
		if (Gem_0 == null || Gem_1 == null || Gem_2 == null) {
			isAuxiliary = false;
		} else {
			Gems = new Transform[3];
			Gems [0] = Gem_1;
			Gems [1] = Gem_0;
			Gems [2] = Gem_2;
		}


		// Adding 360 and taking the remainder puts each corner angle in [0, 360), matching the
		// range that getScreenPos uses for gem angles.
		angleRT = UtilityManager.getAngle (SW / 2, SH / 2, SW, SH);
		angleRT += 360;
		angleRT %= 360;

		angleLT = UtilityManager.getAngle (SW / 2, SH / 2, 0, SH);
		angleLT += 360;
		angleLT %= 360;

		angleLB = UtilityManager.getAngle (SW / 2, SH / 2, 0, 0);
		angleLB += 360;
		angleLB %= 360;

		angleRB = UtilityManager.getAngle (SW / 2, SH / 2, SW, 0);
		angleRB += 360;
		angleRB %= 360;
	}

	#region Update

	void Update ()
	{
		// Also skips the pause check, so the countdown cannot start during the first second.
		if (upTime < 1) {
			upTime += Time.deltaTime;
			return;
		}

		if (isAuxiliary && isPlay) {
			updataChange ();
			// Arrows keep updating while the game is paused, but the ten-second countdown only
			// runs when pause is 0.
			if (playTime > 0 && GameHUDControl.Instance.pause == 0) {
				playTime -= Time.deltaTime;
				if (playTime <= 0) {
					playTime = 0;
					isPlay = false;
					// Type -1 with show false ends the guidance in the HUD.
					GameHUDControl.Instance.setJiantouType (-1, 0, false);
				}
			}
		}
	}

	#endregion

	#region Update函数具体处理

	//更新每帧的改变
	private void updataChange ()
	{
		// Each frame, a gem whose field has become null has all three of its arrow types hidden.
		for (int i = 0; i < 3; i++) {//i与GemIndex一致
			if (Gems [i] != null) {
				int type = getHUDType (i);
				setJianTou (type, i, true);
				Vector2 v2_JT = getScreenPos (i);
				updataPos (type, v2_JT);
				// Same-layer arrows use the eased border point and the live angle; other-layer
				// arrows use fixed slots and no rotation.
				if (type < 3) {                 //处理是否显示，设置角度
					GameHUDControl.Instance.setJiantouRotation (
						type,
						Mathf.RoundToInt (posMiddle [type, 0]),
						Mathf.RoundToInt (posMiddle [type, 1]),
						getAngle ()
					);
				} else if (type < 6) {
					GameHUDControl.Instance.setJiantouRotation (
						type,
						Mathf.RoundToInt (posUp [type - 3, 0]),
						Mathf.RoundToInt (posUp [type - 3, 1]),
						0
					);
				} else {
					GameHUDControl.Instance.setJiantouRotation (
						type,
						Mathf.RoundToInt (posDown [type - 6, 0]),
						Mathf.RoundToInt (posDown [type - 6, 1]),
						0
					);
				}
			} else {
				setCloseJianTouAll (i);
			}

		}
		// Counts down the one-second easing window that updataPos checks.
		if (flashMoveTime > 0) {
			flashMoveTime -= Time.deltaTime;
		}
	}

	//更新箭头在帧动画中的位置
	private void updataPos (int type, Vector2 v2_JT)
	{
		// Each frame moves 30% of the remaining distance; for example, an up arrow at x 427
		// heading to 306 reaches 427 - 0.3*121 = 390.7 after one frame.
		float count = 0.3f;
		int typeIndex = type;

		if (type >= 3 && type < 6) {
			typeIndex = type - 3;
		} else if (type >= 6 && type < 9) {
			typeIndex = type - 6;
		}
		if (flashMoveTime > 0) {
			// Both the up and down slots for this gem are moved, whichever of the two the type
			// names.
			if (type >= 3 && type <= 8) {
				posUp [typeIndex, 0] = Mathf.Lerp (posUp [typeIndex, 0], posUp_max [typeIndex, 0], count);
				posUp [typeIndex, 1] = Mathf.Lerp (posUp [typeIndex, 1], posUp_max [typeIndex, 1], count);

				posDown [typeIndex, 0] = Mathf.Lerp (posDown [typeIndex, 0], posDown_max [typeIndex, 0], count);
				posDown [typeIndex, 1] = Mathf.Lerp (posDown [typeIndex, 1], posDown_max [typeIndex, 1], count);
			} else {
				posMiddle [typeIndex, 0] = Mathf.Lerp (posMiddle [typeIndex, 0], v2_JT.x, count);
				posMiddle [typeIndex, 1] = Mathf.Lerp (posMiddle [typeIndex, 1], v2_JT.y, count);
			}
		} else {
			if (type >= 3 && type <= 8) {
				posUp [typeIndex, 0] = posUp_max [typeIndex, 0];
				posUp [typeIndex, 1] = posUp_max [typeIndex, 1];

				posDown [typeIndex, 0] = posDown_max [typeIndex, 0];
				posDown [typeIndex, 1] = posDown_max [typeIndex, 1];
			} else {
				posMiddle [typeIndex, 0] = v2_JT.x;
				posMiddle [typeIndex, 1] = v2_JT.y;
			}
		}

	}

	//初始化箭头位置
	void initPos ()
	{
		// Puts every arrow back at the centre, or at -240 for up slots, so each run eases in from
		// the same start.
		posUp = new float[3, 2] {
			{ 427, -240 },
			{ 427, -240 },
			{ 427, -240 }
		};
		posDown = new float[3, 2] {
			{ 427, 240 },
			{ 427, 240 },
			{ 427, 240 }
		};
		posMiddle = new float[3, 2] {
			{ 427, 240 },
			{ 427, 240 },
			{ 427, 240 }
		};
	}

	//设置指定箭头是否显示
	private void setJianTou (int type, int index, bool isShow)
	{
		// Hiding all three types first leaves at most one arrow shown for this gem.
		setCloseJianTouAll (index);
		if (isShow) {
			GameHUDControl.Instance.setJiantouType (type, index, true);
		}
	}

	//设置所有外部(1、上， 3、中，5下)箭头是否关闭
	private void setCloseJianTouAll (int index)
	{
		for (int i = 0; i < 3; i++) {
			// For gem index 1 this gives types 1, 4 and 7.
			int type = i * 3 + index;
			GameHUDControl.Instance.setJiantouType (type, index, false);
		}
	}

	#endregion

	#endregion

	#region 游戏接口

	//开始播放
	public void setPlayAuxiliary ()
	{
		if (isAuxiliary) {
			// Restarts the delay, the easing window and the full play time together; calling it
			// during a run starts over.
			upTime = 0;
			isPlay = true;
			flashMoveTime = 1f;
			playTime = playTimeMax;
			initPos ();
		} else {
			Debug.Log ("当前关卡没有宝石引导");
			return;
		}
	}

	#region 箭头状态计算

	//如果三个宝石都在一个界面，全部调步骤1。那么最终能得出每个宝石的HUDType，如果 < 3 处理箭头类型 0、1、2。如果 < 6处理箭头类型 3、4、5。
	//  <9时调步骤2.那么最终能得出每个宝石的HUDType，处理箭头类型 6、7、8。
	//获取HUD的类型( 0~8）,传进来宝石编号（0~2）
	private int getHUDType (int gemIndex)
	{
		// Any positive layer difference maps to the up types and any negative one to the down
		// types, however many layers apart.
		int layer = gemLayerInScreen (gemIndex);
		int n = 0;
		if (layer > 0) {
			n = 3 + gemIndex;
		} else if (layer < 0) {
			n = 6 + gemIndex;
		} else {
			n = gemIndex;
		}
		return n;
	}

	//是否在播放中
	public bool isPlaying ()
	{
		return isPlay;
	}



	//箭头逐渐变短
	public float getTimeS ()
	{
		// Remaining fraction of the run, from 1 down to 0; with 4 s of 10 s left it returns 0.4.
		return playTime * 1f / playTimeMax;
	}

	//判断关卡中是否有宝石引导 
	public bool hasAuxiliary ()
	{
		return isAuxiliary;
	}

	//三个宝石都拿到返回True
	public bool finishGemAuxiliary ()
	{
		// Checks the serialized fields, not the Gems array, so it depends on those references
		// turning null.
		if (Gem_0 == null && Gem_1 == null && Gem_2 == null) {
			return true;
		} else {
			return false;
		}
	}

	//获取箭头旋转角度
	public int getAngle ()
	{
		// Returns the angle from the most recent getScreenPos call; for an on-screen gem that is
		// still the previous value.
		return Mathf.RoundToInt (angle);
	}

	#endregion

	//根据ID获取是否在当前界面
	//gemIndex:宝石编号
	// > 0：在上层
	//   0：在本层
	// < 0：在下层
	public int gemLayerInScreen (int gemIndex)
	{
		Vector3 pos = Vector3.zero;
		if (Gems [gemIndex] == null) {
			// A missing gem reports -100, which getHUDType would treat as a lower layer;
			// updataChange checks for null before asking.
			return -100;
		}
		pos = Gems [gemIndex].position;
		// Both positions map to a Layer_Z index, and the difference is the gem's layer relative to
		// the player.
		int layerP = getLayer (StageManager.Instance.GetPlayer ().transform.position.z);
		int layerB = getLayer (pos.z);
		return layerB - layerP;
	}

	//通过z值确定位置
	private int getLayer (float z)
	{
		for (int i = 0; i < StageManager.Instance.Layer_Z.Length; i++) {
			// A z within 2 units of a layer value matches it; a z that matches no layer counts as
			// layer 0.
			if (Mathf.Abs (z - StageManager.Instance.Layer_Z [i]) < 2) {
				return i;
			}
		}
		return 0;
	}

	//返回屏幕坐标
	public Vector2 getScreenPos (int gemIndex)
	{
		Vector2 v2_SC = new Vector2 (SW / 2, SH / 2);
		Vector2 v2_Gem = getGemPos (gemIndex);
		// An on-screen gem returns (0,0) and leaves angle untouched.
		if (isInBox (v2_Gem)) {
			return Vector2.zero;
		}

		angle = UtilityManager.getAngle (v2_SC.x, v2_SC.y, v2_Gem.x, v2_Gem.y);
		int n = 0;
		angle += 360;
		angle %= 360;
		// The checks treat the corner angles as rising RT, LT, LB, RB, so sector 3 (right edge)
		// wraps through 0.
		if (angle > angleRT && angle <= angleLT) {
			n = 0;
		}
		if (angle > angleLT && angle <= angleLB) {
			n = 1;
		}
		if (angle > angleLB && angle <= angleRB) {
			n = 2;
		}
		if (angle > angleRB || angle <= angleRT) {
			n = 3;
		}
		Vector2 v2_Re = Vector2.zero;

		// Sectors 0 to 3 cut the centre-to-gem line against the top, left, bottom and right edges.
		switch (n) {
		case 0:
			v2_Re = GetIntersection (v2_SC, v2_Gem, v2_LT, v2_RT);
			break;
		case 1:
			v2_Re = GetIntersection (v2_SC, v2_Gem, v2_LB, v2_LT);
			break;
		case 2:
			v2_Re = GetIntersection (v2_SC, v2_Gem, v2_LB, v2_RB);
			break;
		case 3:
			v2_Re = GetIntersection (v2_SC, v2_Gem, v2_RB, v2_RT);
			break;
		default:
			break;
		}
		return v2_Re;
	}

	//返回宝石的屏幕位置
	private Vector2 getGemPos (int gemIndex)
	{
		Vector2 v2_Re = Vector2.zero;
		if (Gems [gemIndex] == null) {
			return Vector2.zero;
		}
		v2_Re = Camera.main.WorldToScreenPoint (Gems [gemIndex].position);
		return v2_Re;
	}

	//检测点是否在屏幕上
	private bool isInBox (Vector2 v2_Gem)
	{
		int x = -1;
		int y = -1;
		// The box runs from -1 to 854 in x and from -1 to 480 in y, in screen pixels.
		int be = 800 + 55;
		int up = 400 + 81;

		if (v2_Gem.x < x || v2_Gem.x > x + be || v2_Gem.y < y || v2_Gem.y > y + up) {
			return false;
		}
		return true;
	}

	//求两直线交点(用点表征俩直线)
	public static Vector2 GetIntersection (Vector2 lineFirstStar,
	                                       Vector2 lineFirstEnd,
	                                       Vector2 lineSecondStar,
	                                       Vector2 lineSecondEnd)
	{
		float kL1 = 0;
		float kL2 = 0;
		int n = 0;
		// Bit 1 is set when the first line is not vertical and bit 2 when the second is not; a
		// line counts as vertical when its x values differ by at most 0.0001.
		if (Mathf.Abs (lineFirstStar.x - lineFirstEnd.x) > 0.0001f) {
			kL1 = (lineFirstEnd.y - lineFirstStar.y) / (lineFirstEnd.x - lineFirstStar.x);
			n |= 0x01;
		}
		if (Mathf.Abs (lineSecondStar.x - lineSecondEnd.x) > 0.0001f) {
			kL2 = (lineSecondEnd.y - lineSecondStar.y) / (lineSecondEnd.x - lineSecondStar.x);
			n |= 0x02;
		}
		switch (n) {
		case 0:
			if (lineFirstStar.x == lineSecondStar.x) {//这里假设重点了
				return new Vector2 (0, 0);
			} else {
				return new Vector2 (0, 0);
			}
		case 1:	//L2与x轴垂直
			{
				float x = lineSecondStar.x;
				// Same as y = y1 + k1*(x - x1); for the centre (427,240) and a gem at (1000,300),
				// k1 = 60/573 and the right edge gives y ≈ 284.7.
				float y = ((lineFirstStar.x - x) * (-kL1)) + lineFirstStar.y;
				return new Vector2 (x, y);

			}
		case 2:	//L1与x轴垂直
			{
				float x = lineFirstStar.x;
				float y = ((lineSecondStar.x - x) * (-kL2)) + lineSecondStar.y;
				return new Vector2 (x, y);
			}
		case 3:
			{
				// Exact float equality is tested, so nearly parallel lines still give a result far
				// from the screen.
				if (kL1 == kL2) {  //平行，无交点
					return new Vector2 (0, 0);
				}
				//两线性方程正常 
				float x = (kL1 * lineFirstStar.x - kL2 * lineSecondStar.x - lineFirstStar.y + lineSecondStar.y) / (kL1 - kL2);
				// Point-slope form of the first line at the x found above.
				float y = kL1 * x - kL1 * lineFirstStar.x + lineFirstStar.y;
				return new Vector2 (x, y);
			}
		default:
			return new Vector2 (0, 0);
		}
	}

	#endregion

	/// <summary>
	/// Simple x,y pair that formats itself as "x,y".
	/// </summary>
	private class point
	{
		public float x;
		public float y;

		public point (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public string toString ()
		{
			return x + "," + y;
		}
	}
}
