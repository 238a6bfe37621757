/*
 * Draws a ranking score as digit sprites, one per decimal place from ten millions down to ones.
 * SetScore hides the sprites, then handles one place at a time by dividing and taking the
 * remainder. The first non-zero place sets its own digit and fills every lower place with a zero
 * sprite, so lower places whose digit is zero still display. Score_Sprite_8 and Score_Sprite_9 are
 * only switched on and never given a sprite name.
 */
using UnityEngine;
using LitJson;

public class RankUpMyInfo : MonoBehaviour {

	public DownloadTexture userProfileImg;
	public UILabel userName;

	/// <summary>
	/// Score_Sprite_0 through Score_Sprite_7 hold the ten-millions through ones digits, in that
	/// order.
	/// </summary>
	public UISprite Score_Sprite_0;
	public UISprite Score_Sprite_1;
	public UISprite Score_Sprite_2;
	public UISprite Score_Sprite_3;
	public UISprite Score_Sprite_4;
	public UISprite Score_Sprite_5;
	public UISprite Score_Sprite_6;
	public UISprite Score_Sprite_7;
	public UISprite Score_Sprite_8;
	public UISprite Score_Sprite_9;

	public void SetScore(int RankScore)
	{
		// Score_Sprite_7 is not hidden here because, for any score of zero or more, one of the
		// last two blocks always sets the ones place active.
		Score_Sprite_0.gameObject.SetActive(false);
		Score_Sprite_1.gameObject.SetActive(false);
		Score_Sprite_2.gameObject.SetActive(false);
		Score_Sprite_3.gameObject.SetActive(false);
		Score_Sprite_4.gameObject.SetActive(false);
		Score_Sprite_5.gameObject.SetActive(false);
		Score_Sprite_6.gameObject.SetActive(false);
		Score_Sprite_8.gameObject.SetActive(false);
		Score_Sprite_9.gameObject.SetActive(false);

		// A score of 100,000,000 or more gives a quotient above 9 here, so Score_Sprite_0 receives
		// a two-digit name such as Img_ranking_score_12.
		if(RankScore/10000000 > 0)
		{
			Score_Sprite_0.gameObject.SetActive(true);
			Score_Sprite_0.spriteName = string.Format( "Img_ranking_score_{0}" , RankScore/10000000);
			Score_Sprite_1.gameObject.SetActive(true);
			Score_Sprite_1.spriteName = "Img_ranking_score_0";
			// Score_Sprite_9 is shown only when the score is at least 1,000,000, by this block or
			// the next.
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
			// This block and every block down to the thousands place show Score_Sprite_8, so it
			// appears for any score of 1,000 or more.
			Score_Sprite_8.gameObject.SetActive(true);
		}
		
		RankScore%=10000000;
		
		
		// Example: 1,020,304 skips the ten-millions block, then sets sprite 1 to 1 and sprites 2
		// to 7 to 0. Next, 20,304 sets sprite 3 to 2, 304 sets sprite 5 to 3, and 4 sets sprite 7
		// to 4. The zero places 2, 4 and 6 keep their filled-in 0, so the display reads 1020304.
		if(RankScore/1000000 > 0)
		{
			Score_Sprite_1.gameObject.SetActive(true);
			Score_Sprite_1.spriteName = string.Format( "Img_ranking_score_{0}" , RankScore/1000000);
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
		
		RankScore%=1000000;
		
		
		
		if(RankScore/100000 > 0)
		{
			Score_Sprite_2.gameObject.SetActive(true);
			Score_Sprite_2.spriteName = string.Format( "Img_ranking_score_{0}" , RankScore/100000);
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
		
		RankScore%=100000;
		
		
		
		if(RankScore/10000 > 0)
		{
			Score_Sprite_3.gameObject.SetActive(true);
			Score_Sprite_3.spriteName = string.Format( "Img_ranking_score_{0}" , RankScore/10000);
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
		
		RankScore%=10000;
		
		
		
		
		if(RankScore/1000 > 0)
		{
			Score_Sprite_4.gameObject.SetActive(true);
			Score_Sprite_4.spriteName = string.Format( "Img_ranking_score_{0}" , RankScore/1000);
			Score_Sprite_5.gameObject.SetActive(true);
			Score_Sprite_5.spriteName = "Img_ranking_score_0";
			Score_Sprite_6.gameObject.SetActive(true);
			Score_Sprite_6.spriteName = "Img_ranking_score_0";
			Score_Sprite_7.gameObject.SetActive(true);
			Score_Sprite_7.spriteName = "Img_ranking_score_0";
			Score_Sprite_8.gameObject.SetActive(true);
		}
		
		
		
		RankScore%=1000;
		
		
		
		// Unlike the higher places, this block does not show Score_Sprite_8, which stays hidden
		// for scores below 1,000.
		if(RankScore/100 > 0)
		{
			Score_Sprite_5.gameObject.SetActive(true);
			Score_Sprite_5.spriteName = string.Format( "Img_ranking_score_{0}" , RankScore/100);
			Score_Sprite_6.gameObject.SetActive(true);
			Score_Sprite_6.spriteName = "Img_ranking_score_0";
			Score_Sprite_7.gameObject.SetActive(true);
			Score_Sprite_7.spriteName = "Img_ranking_score_0";
		}
		
		RankScore%=100;
		
		
		if(RankScore/10 > 0)
		{
			Score_Sprite_6.gameObject.SetActive(true);
			Score_Sprite_6.spriteName = string.Format( "Img_ranking_score_{0}" , RankScore/10);
			Score_Sprite_7.gameObject.SetActive(true);
			Score_Sprite_7.spriteName = "Img_ranking_score_0";

		}
		
		RankScore%=10;
		
		if(RankScore > 0)
		{
			Score_Sprite_7.gameObject.SetActive(true);
			Score_Sprite_7.spriteName = string.Format( "Img_ranking_score_{0}" , RankScore);
	
		}


		// A last digit of zero, including a score of 0, shows the 0 sprite here. For a negative
		// score the C# remainder keeps its sign, so a last digit such as -5 passes neither test
		// and Score_Sprite_7 keeps its previous state.
		if(RankScore == 0)
		{
			Score_Sprite_7.gameObject.SetActive(true);
			Score_Sprite_7.spriteName = string.Format( "Img_ranking_score_{0}" , RankScore);
			
			
		}
	}

}
