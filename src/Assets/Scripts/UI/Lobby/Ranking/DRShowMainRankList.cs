/*
 * Fills one row of a ranking list with a nickname, a score drawn as digit sprites, a rank drawn
 * either as a medal sprite or as digit sprites, a depth label and a level label, and names the
 * row's GameObject after the entry's service number. OnEnable records where each score digit
 * sprite sits, and Resetting hides every digit and rank sprite and moves the score digits back
 * there. SetScore and SetRankNumber only ever switch sprites on, so a reused row needs Resetting
 * before DataSetting fills it again. ClickUserInfo later reads the row name to find the player,
 * and GetTicketDelay is a coroutine that counts a timer down on a label and then swaps the portal
 * sprites.
 */
using Common.Packet;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*=============================
	DRShowMainRankList
=============================*/
public class DRShowMainRankList : MonoBehaviour
{
	/// <summary>
	/// The five portal GameObjects are switched together by ClickSpriteDone and GetTicketDelay, and
	/// Potal_me_time_Label shows the countdown text.
	/// </summary>
	public GameObject Potal_Friend_Sprite_Done = null;
	public GameObject Potal_Friend_Sprite_off = null;
	public GameObject Potal_Friend_Sprite_Send = null;
	public GameObject Potal_me_Sprite_time = null;
	public UILabel Potal_me_time_Label = null;
	public GameObject Potal_me_Sprite_on = null;
	/// <summary>
	/// Rank digit sprites: SetRankNumber puts the ones digit in Rank_Sprite_01 and the thousands
	/// digit in Rank_Sprite_04, with the higher places further left.
	/// </summary>
	public UISprite Rank_Sprite_01 = null;
	public UISprite Rank_Sprite_02 = null;
	public UISprite Rank_Sprite_03 = null;
	public UISprite Rank_Sprite_04 = null;
	/// <summary>
	/// Score_Sprite_0 to Score_Sprite_7 hold the digits from the ten-millions place down to the
	/// ones place. Score_Sprite_8 and Score_Sprite_9 never get a sprite name here. SetScore
	/// switches 8 on for scores of 1000 or more and 9 for scores of a million or more, and
	/// ScorePositionSetting places them in the wider gaps between digit groups.
	/// </summary>
	public UISprite Score_Sprite_0 = null;
	public UISprite Score_Sprite_1 = null;
	public UISprite Score_Sprite_2 = null;
	public UISprite Score_Sprite_3 = null;
	public UISprite Score_Sprite_4 = null;
	public UISprite Score_Sprite_5 = null;
	public UISprite Score_Sprite_6 = null;
	public UISprite Score_Sprite_7 = null;
	public UISprite Score_Sprite_8 = null;
	public UISprite Score_Sprite_9 = null;
	public UILabel User_distance_Label = null;
	public UILabel User_level_Label = null;
	public UILabel User_Name_Label = null;
	public UISprite User_rank_Sprite = null;
	public UITexture User_Texture = null;
	public UISprite UserCharacterSprite = null;
	public UISprite UserPetSprite = null;
	public DRWebTextureLoader UserDownLoadTexture = null;
	public UISprite user_cha_sprite = null;
	public UISprite user_pet_sprite = null;
	/// <summary>
	/// Holds ten local positions in Score_Sprite_0..9 order. OnEnable rebuilds it, and Resetting
	/// reads it back.
	/// </summary>
	private List<Vector3> ScoreSpriteOriginLoaclPositions = null;
	/// <summary>
	/// Rank digit x positions keyed by place and by digit count: _0P_N is place P in an N-digit
	/// rank. For example, the 3-digit layout puts the hundreds at -381, the tens at -352 and the
	/// ones at -325.
	/// </summary>
	private Vector3 Default_Rank_Sprite_Pos_01_4 = new Vector3(-318f, -1.25f, 0.5f);
	private Vector3 Default_Rank_Sprite_Pos_02_4 = new Vector3(-341f, -1.25f, 0.5f);
	private Vector3 Default_Rank_Sprite_Pos_03_4 = new Vector3(-363f, -1.25f, 0.5f);
	private Vector3 Default_Rank_Sprite_Pos_04_4 = new Vector3(-386f, -1.25f, 0.5f);
	private Vector3 Default_Rank_Sprite_Pos_01_3 = new Vector3(-325f, -1.25f, 0.5f);
	private Vector3 Default_Rank_Sprite_Pos_02_3 = new Vector3(-352f, -1.25f, 0.5f);
	private Vector3 Default_Rank_Sprite_Pos_03_3 = new Vector3(-381f, -1.25f, 0.5f);
	private Vector3 Default_Rank_Sprite_Pos_01_2 = new Vector3(-338f, -1.25f, 0.5f);
	private Vector3 Default_Rank_Sprite_Pos_02_2 = new Vector3(-370f, -1.25f, 0.5f);
	private Vector3 Default_Rank_Sprite_Pos_01_1 = new Vector3(-353f, -1.25f, 0.5f);

	/// <summary>
	/// Empties the position list and drops the scene references, so a destroyed row no longer
	/// points at its sprites.
	/// </summary>
	private void OnDestroy()
	{
		if (ScoreSpriteOriginLoaclPositions != null)
		{
			ScoreSpriteOriginLoaclPositions.Clear();
			ScoreSpriteOriginLoaclPositions = null;
		}

		Potal_Friend_Sprite_Done = null;
		Potal_Friend_Sprite_off = null;
		Potal_Friend_Sprite_Send = null;
		Potal_me_Sprite_time = null;
		Potal_me_time_Label = null;
		Potal_me_Sprite_on = null;
		Rank_Sprite_01 = null;
		Rank_Sprite_02 = null;
		Rank_Sprite_03 = null;
		Score_Sprite_0 = null;
		Score_Sprite_1 = null;
		Score_Sprite_2 = null;
		Score_Sprite_3 = null;
		Score_Sprite_4 = null;
		Score_Sprite_5 = null;
		Score_Sprite_6 = null;
		Score_Sprite_7 = null;
		Score_Sprite_8 = null;
		Score_Sprite_9 = null;
		User_distance_Label = null;
		User_level_Label = null;
		User_Name_Label = null;
		User_rank_Sprite = null;
		User_Texture = null;
		UserCharacterSprite = null;
		UserPetSprite = null;
		user_cha_sprite = null;
		user_pet_sprite = null;
	}

	void Start()
	{

	}

	/// <summary>
	/// Appends the current local position of each score sprite in index order. Resetting expects
	/// index i to match Score_Sprite_i, and the list must already exist, which OnEnable ensures.
	/// </summary>
	public void ScoreLocalOriginPosSetting()
	{
		ScoreSpriteOriginLoaclPositions.Add(Score_Sprite_0.transform.localPosition);
		ScoreSpriteOriginLoaclPositions.Add(Score_Sprite_1.transform.localPosition);
		ScoreSpriteOriginLoaclPositions.Add(Score_Sprite_2.transform.localPosition);
		ScoreSpriteOriginLoaclPositions.Add(Score_Sprite_3.transform.localPosition);
		ScoreSpriteOriginLoaclPositions.Add(Score_Sprite_4.transform.localPosition);
		ScoreSpriteOriginLoaclPositions.Add(Score_Sprite_5.transform.localPosition);
		ScoreSpriteOriginLoaclPositions.Add(Score_Sprite_6.transform.localPosition);
		ScoreSpriteOriginLoaclPositions.Add(Score_Sprite_7.transform.localPosition);
		ScoreSpriteOriginLoaclPositions.Add(Score_Sprite_8.transform.localPosition);
		ScoreSpriteOriginLoaclPositions.Add(Score_Sprite_9.transform.localPosition);
	}

	/// <summary>
	/// Peels off one decimal place at a time, from ten-millions down to ones. When a place is
	/// non-zero, its sprite gets that digit and every lower place is switched on with "0" until a
	/// later step overwrites it. For 1,020,305, sprite 1 gets 1, sprite 3 gets 2, sprite 5 gets 3
	/// and sprite 7 gets 5, and sprites 2, 4 and 6 keep "0".
	/// </summary>
	public void SetScore(int RankScore)
	{
		// RankScore is reduced by each modulo below, so this copy keeps the full value for
		// ScorePositionSetting, which needs its digit count.
		int rankScore = RankScore;

		// Only the leading non-zero place takes this path for the sprites above it. Sprites for
		// higher places are left as they were, which is why the row is reset first.
		if (RankScore / 10000000 > 0)
		{
			Score_Sprite_0.gameObject.SetActive(true);
			Score_Sprite_0.spriteName = string.Format("Img_ranking_score_{0}", (RankScore / 10000000));
			Score_Sprite_1.gameObject.SetActive(true);
			Score_Sprite_1.spriteName = "Img_ranking_score_0";
			Score_Sprite_9.gameObject.SetActive(true);
			Score_Sprite_2.gameObject.SetActive(true);
			Score_Sprite_2.spriteName = "Img_ranking_score_0";
			Score_Sprite_3.gameObject.SetActive(true);
			Score_Sprite_3.spriteName = "Img_ranking_score_0";
			Score_Sprite_4.gameObject.SetActive(true);
			Score_Sprite_4.spriteName = "Img_ranking_score_0";
			Score_Sprite_5.gameObject.SetActive(true);
			Score_Sprite_5.spriteName = "Img_ranking_score_0";
			Score_Sprite_6.gameObject.SetActive(true);
			Score_Sprite_6.spriteName = "Img_ranking_score_0";
			Score_Sprite_7.gameObject.SetActive(true);
			Score_Sprite_7.spriteName = "Img_ranking_score_0";
			Score_Sprite_8.gameObject.SetActive(true);
		}

		RankScore = RankScore % 10000000;
		if (RankScore / 1000000 > 0)
		{
			Score_Sprite_1.gameObject.SetActive(true);
			Score_Sprite_1.spriteName = string.Format("Img_ranking_score_{0}", (RankScore / 1000000));
			Score_Sprite_9.gameObject.SetActive(true);
			Score_Sprite_2.gameObject.SetActive(true);
			Score_Sprite_2.spriteName = "Img_ranking_score_0";
			Score_Sprite_3.gameObject.SetActive(true);
			Score_Sprite_3.spriteName = "Img_ranking_score_0";
			Score_Sprite_4.gameObject.SetActive(true);
			Score_Sprite_4.spriteName = "Img_ranking_score_0";
			Score_Sprite_5.gameObject.SetActive(true);
			Score_Sprite_5.spriteName = "Img_ranking_score_0";
			Score_Sprite_6.gameObject.SetActive(true);
			Score_Sprite_6.spriteName = "Img_ranking_score_0";
			Score_Sprite_7.gameObject.SetActive(true);
			Score_Sprite_7.spriteName = "Img_ranking_score_0";
			Score_Sprite_8.gameObject.SetActive(true);
		}

		RankScore = RankScore % 1000000;
		if (RankScore / 100000 > 0)
		{
			Score_Sprite_2.gameObject.SetActive(true);
			Score_Sprite_2.spriteName = string.Format("Img_ranking_score_{0}", (RankScore / 100000));
			Score_Sprite_3.gameObject.SetActive(true);
			Score_Sprite_3.spriteName = "Img_ranking_score_0";
			Score_Sprite_4.gameObject.SetActive(true);
			Score_Sprite_4.spriteName = "Img_ranking_score_0";
			Score_Sprite_5.gameObject.SetActive(true);
			Score_Sprite_5.spriteName = "Img_ranking_score_0";
			Score_Sprite_6.gameObject.SetActive(true);
			Score_Sprite_6.spriteName = "Img_ranking_score_0";
			Score_Sprite_7.gameObject.SetActive(true);
			Score_Sprite_7.spriteName = "Img_ranking_score_0";
			Score_Sprite_8.gameObject.SetActive(true);
		}

		RankScore = RankScore % 100000;
		if (RankScore / 10000 > 0)
		{
			Score_Sprite_3.gameObject.SetActive(true);
			Score_Sprite_3.spriteName = string.Format("Img_ranking_score_{0}", (RankScore / 10000));
			Score_Sprite_4.gameObject.SetActive(true);
			Score_Sprite_4.spriteName = "Img_ranking_score_0";
			Score_Sprite_5.gameObject.SetActive(true);
			Score_Sprite_5.spriteName = "Img_ranking_score_0";
			Score_Sprite_6.gameObject.SetActive(true);
			Score_Sprite_6.spriteName = "Img_ranking_score_0";
			Score_Sprite_7.gameObject.SetActive(true);
			Score_Sprite_7.spriteName = "Img_ranking_score_0";
			Score_Sprite_8.gameObject.SetActive(true);
		}

		RankScore = RankScore % 10000;
		if (RankScore / 1000 > 0)
		{
			Score_Sprite_4.gameObject.SetActive(true);
			Score_Sprite_4.spriteName = string.Format("Img_ranking_score_{0}", (RankScore / 1000));
			Score_Sprite_5.gameObject.SetActive(true);
			Score_Sprite_5.spriteName = "Img_ranking_score_0";
			Score_Sprite_6.gameObject.SetActive(true);
			Score_Sprite_6.spriteName = "Img_ranking_score_0";
			Score_Sprite_7.gameObject.SetActive(true);
			Score_Sprite_7.spriteName = "Img_ranking_score_0";
			Score_Sprite_8.gameObject.SetActive(true);
		}

		RankScore = RankScore % 1000;
		// Below 1000 there is no digit group to separate, so this branch and the ones after it
		// leave Score_Sprite_8 alone.
		if (RankScore / 100 > 0)
		{
			Score_Sprite_5.gameObject.SetActive(true);
			Score_Sprite_5.spriteName = string.Format("Img_ranking_score_{0}", (RankScore / 100));
			Score_Sprite_6.gameObject.SetActive(true);
			Score_Sprite_6.spriteName = "Img_ranking_score_0";
			Score_Sprite_7.gameObject.SetActive(true);
			Score_Sprite_7.spriteName = "Img_ranking_score_0";
		}

		RankScore = RankScore % 100;
		if (RankScore / 10 > 0)
		{
			Score_Sprite_6.gameObject.SetActive(true);
			Score_Sprite_6.spriteName = string.Format("Img_ranking_score_{0}", (RankScore / 10));
			Score_Sprite_7.gameObject.SetActive(true);
			Score_Sprite_7.spriteName = "Img_ranking_score_0";
		}

		RankScore = RankScore % 10;
		if (RankScore > 0)
		{
			Score_Sprite_7.gameObject.SetActive(true);
			Score_Sprite_7.spriteName = string.Format("Img_ranking_score_{0}", (RankScore));
		}

		// The remaining ones digit is zero here. This still shows "0" in Score_Sprite_7, and for a
		// score of 0 it is the only digit drawn.
		if (RankScore == 0)
		{
			Score_Sprite_7.gameObject.SetActive(true);
			Score_Sprite_7.spriteName = string.Format("Img_ranking_score_{0}", (RankScore));

		}

		ScorePositionSetting(rankScore);
	}

	/// <summary>
	/// Ranks 1 to 3 get a medal sprite. Any other rank picks a layout by digit count and then fills
	/// Rank_Sprite_04..01 from the thousands place down, using the same scheme as SetScore.
	/// </summary>
	public void SetRankNumber(int rank)
	{
		if (1 <= rank && rank < 4)
		{
			SetRankSpriteSetting(rank);
		}
		else
		{
			Vector3 FirstPos;
			Vector3 SecondPos;
			Vector3 ThreePos;
			Vector3 FourPos;
			Vector3 Scale;

			// The two-digit case is tested before rank < 10, so the single-digit layout also
			// covers 4 to 9 and any value below 1. Four-digit ranks use a smaller scale to fit.
			if (10 <= rank && rank < 100)
			{
				FirstPos = Default_Rank_Sprite_Pos_01_2;
				SecondPos = Default_Rank_Sprite_Pos_02_2;
				ThreePos = new Vector3(0f, 0f, 0f);
				FourPos = new Vector3(0f, 0f, 0f);
				Scale = new Vector3(34f, 42f, 1f);
			}
			else if (rank < 10)
			{
				FirstPos = Default_Rank_Sprite_Pos_01_1;
				SecondPos = new Vector3(0f, 0f, 0f);
				ThreePos = new Vector3(0f, 0f, 0f);
				FourPos = new Vector3(0f, 0f, 0f);
				Scale = new Vector3(38f, 47f, 1f);
			}
			else if (100 <= rank && rank < 1000)
			{
				FirstPos = Default_Rank_Sprite_Pos_01_3;
				SecondPos = Default_Rank_Sprite_Pos_02_3;
				ThreePos = Default_Rank_Sprite_Pos_03_3;
				FourPos = new Vector3(0f, 0f, 0f);
				Scale = new Vector3(38f, 47f, 1f);
			}
			else
			{
				FirstPos = Default_Rank_Sprite_Pos_01_4;
				SecondPos = Default_Rank_Sprite_Pos_02_4;
				ThreePos = Default_Rank_Sprite_Pos_03_4;
				FourPos = Default_Rank_Sprite_Pos_04_4;
				Scale = new Vector3(24.7f, 30.5f, 1f);
			}

			// DataSetting caps rank at 9999, so this modulo changes nothing for its calls. A
			// direct caller passing 10000 or more loses the higher digits.
			rank = rank % 10000;
			if (rank / 1000 > 0)
			{
				Rank_Sprite_04.gameObject.SetActive(true);
				Rank_Sprite_04.spriteName = string.Format("Img_ranking_txt_{0}", (rank / 1000));
				Rank_Sprite_04.transform.localPosition = FourPos;
				Rank_Sprite_04.transform.localScale = Scale;
				Rank_Sprite_03.gameObject.SetActive(true);
				Rank_Sprite_03.spriteName = "Img_ranking_txt_0";
				Rank_Sprite_03.transform.localPosition = ThreePos;
				Rank_Sprite_03.transform.localScale = Scale;
				Rank_Sprite_02.gameObject.SetActive(true);
				Rank_Sprite_02.spriteName = "Img_ranking_txt_0";
				Rank_Sprite_02.transform.localPosition = SecondPos;
				Rank_Sprite_02.transform.localScale = Scale;
				Rank_Sprite_01.gameObject.SetActive(true);
				Rank_Sprite_01.spriteName = "Img_ranking_txt_0";
				Rank_Sprite_01.transform.localPosition = FirstPos;
				Rank_Sprite_01.transform.localScale = Scale;
			}

			rank = rank % 1000;
			// For rank 205, this step sets Rank_Sprite_03 to 2 and zeroes 02 and 01. The tens step
			// is skipped, and the ones step sets 01 to 5, which reads 2, 0, 5 from left to right.
			if (rank / 100 > 0)
			{
				Rank_Sprite_03.gameObject.SetActive(true);
				Rank_Sprite_03.spriteName = string.Format("Img_ranking_txt_{0}", (rank / 100));
				Rank_Sprite_03.transform.localPosition = ThreePos;
				Rank_Sprite_03.transform.localScale = Scale;
				Rank_Sprite_02.gameObject.SetActive(true);
				Rank_Sprite_02.spriteName = "Img_ranking_txt_0";
				Rank_Sprite_02.transform.localPosition = SecondPos;
				Rank_Sprite_02.transform.localScale = Scale;
				Rank_Sprite_01.gameObject.SetActive(true);
				Rank_Sprite_01.spriteName = "Img_ranking_txt_0";
				Rank_Sprite_01.transform.localPosition = FirstPos;
				Rank_Sprite_01.transform.localScale = Scale;
			}

			rank = rank % 100;
			if (rank / 10 > 0)
			{
				Rank_Sprite_02.gameObject.SetActive(true);
				Rank_Sprite_02.spriteName = string.Format("Img_ranking_txt_{0}", (rank / 10));
				Rank_Sprite_02.transform.localPosition = SecondPos;
				Rank_Sprite_02.transform.localScale = Scale;
				Rank_Sprite_01.gameObject.SetActive(true);
				Rank_Sprite_01.spriteName = "Img_ranking_txt_0";
				Rank_Sprite_01.transform.localPosition = FirstPos;
				Rank_Sprite_01.transform.localScale = Scale;
			}

			rank = rank % 10;
			if (rank > 0)
			{
				Rank_Sprite_01.gameObject.SetActive(true);
				Rank_Sprite_01.spriteName = string.Format("Img_ranking_txt_{0}", (rank));
				Rank_Sprite_01.transform.localPosition = FirstPos;
				Rank_Sprite_01.transform.localScale = Scale;
			}
		}
	}

	/// <summary>
	/// For rank 2, this shows the sprite "Img_ranking_02".
	/// </summary>
	public void SetRankSpriteSetting(int rank)
	{
		User_rank_Sprite.gameObject.SetActive(true);
		User_rank_Sprite.spriteName = string.Format("Img_ranking_0{0}", rank);
	}

	/// <summary>
	/// The parameter is the score, not a rank. Only x changes: the digits take the y and z of
	/// Score_Sprite_0, and the two gap sprites take those of Score_Sprite_8. The leading digit
	/// always lands at -106 and the others follow to its right.
	/// </summary>
	public void ScorePositionSetting(int rank)
	{
		string score = rank.ToString();
		Vector3 vec = Score_Sprite_0.transform.localPosition;
		Vector3 decimalSetting = Score_Sprite_8.transform.localPosition;

		// For eight digits, sprites 0 and 1 come first, Score_Sprite_8 sits at -48 in the gap
		// before sprite 2, and Score_Sprite_9 sits at 68 in the gap before sprite 5, leaving the
		// last three digits after it.
		if (score.Length == 8)
		{
			vec.x = -106f;
			Score_Sprite_0.transform.localPosition = vec;
			vec.x = -72f;
			Score_Sprite_1.transform.localPosition = vec;
			vec.x = -24f;
			Score_Sprite_2.transform.localPosition = vec;
			vec.x = 10f;
			Score_Sprite_3.transform.localPosition = vec;
			vec.x = 44f;
			Score_Sprite_4.transform.localPosition = vec;
			vec.x = 92f;
			Score_Sprite_5.transform.localPosition = vec;
			vec.x = 126f;
			Score_Sprite_6.transform.localPosition = vec;
			vec.x = 160f;
			Score_Sprite_7.transform.localPosition = vec;

			decimalSetting.x = -48f;
			Score_Sprite_8.transform.localPosition = decimalSetting;
			decimalSetting.x = 68f;
			Score_Sprite_9.transform.localPosition = decimalSetting;
		}
		else if (score.Length == 7)
		{
			vec.x = -106f;
			Score_Sprite_1.transform.localPosition = vec;
			vec.x = -58f;
			Score_Sprite_2.transform.localPosition = vec;
			vec.x = -24f;
			Score_Sprite_3.transform.localPosition = vec;
			vec.x = 10f;
			Score_Sprite_4.transform.localPosition = vec;
			vec.x = 56f;
			Score_Sprite_5.transform.localPosition = vec;
			vec.x = 92f;
			Score_Sprite_6.transform.localPosition = vec;
			vec.x = 126f;
			Score_Sprite_7.transform.localPosition = vec;

			decimalSetting.x = -82f;
			Score_Sprite_8.transform.localPosition = decimalSetting;
			decimalSetting.x = 34f;
			Score_Sprite_9.transform.localPosition = decimalSetting;
		}
		else if (score.Length == 6)
		{
			vec.x = -106f;
			Score_Sprite_2.transform.localPosition = vec;
			vec.x = -73f;
			Score_Sprite_3.transform.localPosition = vec;
			vec.x = -40f;
			Score_Sprite_4.transform.localPosition = vec;
			vec.x = 10f;
			Score_Sprite_5.transform.localPosition = vec;
			vec.x = 46f;
			Score_Sprite_6.transform.localPosition = vec;
			vec.x = 80f;
			Score_Sprite_7.transform.localPosition = vec;

			decimalSetting.x = -15f;
			Score_Sprite_8.transform.localPosition = decimalSetting;
		}
		else if (score.Length == 5)
		{
			vec.x = -106f;
			Score_Sprite_3.transform.localPosition = vec;
			vec.x = -72f;
			Score_Sprite_4.transform.localPosition = vec;
			vec.x = -24f;
			Score_Sprite_5.transform.localPosition = vec;
			vec.x = 10f;
			Score_Sprite_6.transform.localPosition = vec;
			vec.x = 44f;
			Score_Sprite_7.transform.localPosition = vec;

			decimalSetting.x = -48f;
			Score_Sprite_8.transform.localPosition = decimalSetting;
		}
		else if (score.Length == 4)
		{
			vec.x = -106f;
			Score_Sprite_4.transform.localPosition = vec;
			vec.x = -58f;
			Score_Sprite_5.transform.localPosition = vec;
			vec.x = -24f;
			Score_Sprite_6.transform.localPosition = vec;
			vec.x = 10f;
			Score_Sprite_7.transform.localPosition = vec;

			decimalSetting.x = -82f;
			Score_Sprite_8.transform.localPosition = decimalSetting;
		}
		else if (score.Length == 3)
		{
			vec.x = -106f;
			Score_Sprite_5.transform.localPosition = vec;
			vec.x = -72f;
			Score_Sprite_6.transform.localPosition = vec;
			vec.x = -38f;
			Score_Sprite_7.transform.localPosition = vec;
		}
		else if (score.Length == 2)
		{
			vec.x = -106f;
			Score_Sprite_6.transform.localPosition = vec;
			vec.x = -72f;
			Score_Sprite_7.transform.localPosition = vec;
		}
		else if (score.Length == 1)
		{
			vec.x = -106f;
			Score_Sprite_7.transform.localPosition = vec;
		}
	}

	/// <summary>
	/// Hides the medal sprite, all four rank digits and all ten score sprites. This is needed
	/// because the setters only switch sprites on and would otherwise leave stale digits from the
	/// previous entry.
	/// </summary>
	public void Resetting()
	{
		User_rank_Sprite.gameObject.SetActive(false);
		Rank_Sprite_01.gameObject.SetActive(false);
		Rank_Sprite_02.gameObject.SetActive(false);
		Rank_Sprite_03.gameObject.SetActive(false);
		Rank_Sprite_04.gameObject.SetActive(false);
		Score_Sprite_0.gameObject.SetActive(false);
		Score_Sprite_1.gameObject.SetActive(false);
		Score_Sprite_2.gameObject.SetActive(false);
		Score_Sprite_3.gameObject.SetActive(false);
		Score_Sprite_4.gameObject.SetActive(false);
		Score_Sprite_5.gameObject.SetActive(false);
		Score_Sprite_6.gameObject.SetActive(false);
		Score_Sprite_7.gameObject.SetActive(false);
		Score_Sprite_8.gameObject.SetActive(false);
		Score_Sprite_9.gameObject.SetActive(false);

		// The positions are restored only when all ten were recorded, so a list that is empty or
		// short leaves them where ScorePositionSetting put them.
		if (ScoreSpriteOriginLoaclPositions.Count > 9)
		{
			Score_Sprite_0.transform.localPosition = ScoreSpriteOriginLoaclPositions[0];
			Score_Sprite_1.transform.localPosition = ScoreSpriteOriginLoaclPositions[1];
			Score_Sprite_2.transform.localPosition = ScoreSpriteOriginLoaclPositions[2];
			Score_Sprite_3.transform.localPosition = ScoreSpriteOriginLoaclPositions[3];
			Score_Sprite_4.transform.localPosition = ScoreSpriteOriginLoaclPositions[4];
			Score_Sprite_5.transform.localPosition = ScoreSpriteOriginLoaclPositions[5];
			Score_Sprite_6.transform.localPosition = ScoreSpriteOriginLoaclPositions[6];
			Score_Sprite_7.transform.localPosition = ScoreSpriteOriginLoaclPositions[7];
			Score_Sprite_8.transform.localPosition = ScoreSpriteOriginLoaclPositions[8];
			Score_Sprite_9.transform.localPosition = ScoreSpriteOriginLoaclPositions[9];
		}
	}

	/// <summary>
	/// A new list is made on every enable, and it captures whatever positions the score sprites
	/// have at that moment.
	/// </summary>
	void OnEnable()
	{
		ScoreSpriteOriginLoaclPositions = new List<Vector3>();
		ScoreLocalOriginPosSetting();
	}

	public void SetDeepLabel(int deepDistance)
	{
		User_distance_Label.text = deepDistance.ToString() + "m";
	}

	public void SetLevelLabel(int level)
	{
		User_level_Label.text = "Lv." + level.ToString();
	}

	/// <summary>
	/// Sets the name, score, rank, depth and level in that order. The row name becomes m_ServiceNo,
	/// which ClickUserInfo compares later.
	/// </summary>
	public void DataSetting(string UserNickName, int Rank, CS_BEST_SCORE_INFO Data)
	{
		User_Name_Label.text = UserNickName;
		SetScore(Data.m_Score);

		// Four rank sprites can show at most four digits, so any larger rank is shown as 9999.
		if (9999 < Rank)
		{
			Rank = 9999;
		}

		SetRankNumber(Rank);
		SetDeepLabel(Data.m_Deep);
		SetLevelLabel(Data.m_Level);
		gameObject.name = Data.m_ServiceNo;
	}

	/// <summary>
	/// Leaves only the timer sprite visible among the portal objects.
	/// </summary>
	void ClickSpriteDone()
	{
		Potal_Friend_Sprite_Done.SetActive(false);
		Potal_Friend_Sprite_off.SetActive(false);
		Potal_Friend_Sprite_Send.SetActive(false);
		Potal_me_Sprite_time.SetActive(true);
		Potal_me_Sprite_on.SetActive(false);
	}

	void ClickSpriteOff()
	{

	}

	/// <summary>
	/// Only sends the request with argument 1 and changes no sprite here.
	/// </summary>
	void ClickSpriteOn()
	{
		DRNetworkMgr.instance.SEND_PACKET_CG_SYSTEM_DRILLTICKET_REFUSE_UPDATE_SYN(1);
	}

	void ClickSpriteSend()
	{
	}

	/// <summary>
	/// Stops at once unless CommonScripTable holds key 10061. Otherwise it checks once per second
	/// against Time.realtimeSinceStartup until i_TicketInterval seconds have passed, then shows
	/// only the Send sprite and ends.
	/// </summary>
	public IEnumerator GetTicketDelay(int i_TicketInterval)
	{
		if (!DRMainUIStateMgr.instance.CommonScripTable.ContainsKey(10061))
		{
			yield break;
		}

		float FillCooltime = 0f;
		float CurTime = Time.realtimeSinceStartup;
		FillCooltime = i_TicketInterval;
		float TempTime = 0f;

		while (true)
		{
			yield return new WaitForSeconds(1.0f);
			float time1 = Time.realtimeSinceStartup;
			// The time left is the interval minus the real time since the coroutine started, and
			// it can be fractional.
			TempTime = FillCooltime - (time1 - CurTime);

			if (time1 - CurTime > FillCooltime)
			{
				Potal_Friend_Sprite_Done.SetActive(false);
				Potal_Friend_Sprite_off.SetActive(false);
				Potal_Friend_Sprite_Send.SetActive(true);
				Potal_me_Sprite_time.SetActive(false);
				Potal_me_Sprite_on.SetActive(false);
				yield break;
			}
			else
			{
				// Left to right this is string concatenation, so the tens and ones of the seconds
				// are joined rather than added. With 125.4 seconds left, the value truncates to
				// 125, giving 125/60 = 2 and 125%60 = 5, which displays as "2:05".
				Potal_me_time_Label.text = (int)TempTime / 60 + ":" + ((int)TempTime % 60) / 10 + ((int)TempTime % 60 % 10);
			}
		}
	}

	/// <summary>
	/// If the row name equals the local userId, it opens the local player's own info. Otherwise it
	/// looks up the ranker whose m_ServiceNo matches the row name. Nothing happens when there is no
	/// local user info.
	/// </summary>
	void ClickUserInfo()
	{
		if (DRPlatformMgr.instance.GetLocalUserInfo() != null)
		{
			if (gameObject.name == DRPlatformMgr.instance.GetLocalUserInfo().userId)
			{
				DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().ClickMyInfo();
			}
			else
			{
				long UserNo = 0L;
				// Takes the m_UserNo of the first matching entry and stops looking. UserNo stays 0
				// if no entry matches.
				foreach (DRDataStorageMgr.FakeFriendInfo Data in DRDataStorageMgr.instance.GetTotalCurRankersInfo().Values)
				{
					if (gameObject.name == Data.Best_Score_info.m_ServiceNo)
					{
						UserNo = Data.Best_Score_info.m_UserNo;
						break;
					}
				}

				// A UserNo of 0 means no ranker matched, so no player info is opened.
				if (UserNo != 0L)
				{
					DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().ShowPlayerInfo(UserNo);
				}
			}
		}
	}
}
