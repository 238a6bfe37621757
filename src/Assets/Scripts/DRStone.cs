/*
 * Keeps the hit points of one mineable stone tile and turns each drilling hit into damage,
 * breakage effects and score. Start calls Init, which reads this stone's row of the shared stone
 * table through Index and fills HP, so Index must name a valid row before Start runs. SetDamage
 * first checks the super-drill state, then a percentage smash roll, and only then subtracts
 * ordinary damage; every path that breaks the stone sets bDestroy, which IsDestroy reports.
 * Breaking an avatar-ground stone marks its tile and adds score, while any other stone hides its
 * tile object. A coroutine can also replace the stone's main texture with a downloaded picture.
 */
using UnityEngine;
using System.Collections;

public class DRStone : MonoBehaviour
{

	/// <summary>
	/// Row of DRGameMgr.instance.StoneTableData that supplies the type and starting HP; it is read
	/// again on every SetDamage call, so changing it later changes the type checks.
	/// </summary>
	public int Index = 0;
	/// <summary>
	/// Remaining hit points, or remaining hits for count-skin stones; set back to 0 whenever a hit
	/// breaks the stone.
	/// </summary>
	int HP;

	/// <summary>
	/// Set true by every breaking path and never reset here, not even by Init.
	/// </summary>
	bool bDestroy = false;
	/// <summary>
	/// Picks the crack texture for the next surviving hit: false gives the soft one, true the hard
	/// one.
	/// </summary>
	bool bDamaged = false;

	// Use this for initialization
	void Start()
	{
		Init();
	}

	/// <summary>
	/// Count-skin stones take the table's value1, truncated to an int, as their hit count (value1
	/// 3.0 gives HP 3); every other type takes the table HP directly. Calling Init again restores
	/// HP from the table.
	/// </summary>
	public void Init()
	{
		if( DRGameMgr.instance.StoneTableData[Index].Type == DRTileData.DRTILE_TYPE.DRTILE_COUNTSKIN )
		{
			HP = ( int )DRGameMgr.instance.StoneTableData[Index].value1;
		}
		else
		{
			HP = DRGameMgr.instance.StoneTableData[Index].HP;
		}

		// Clears the crack overlay on the shared material, which every renderer using that
		// material sees; SetDamage puts its crack textures on this renderer's own material
		// instance instead.
		gameObject.renderer.sharedMaterial.SetTexture( "_BrokenTex", null );
	}

	public int GetHP()
	{
		return HP;
	}

	/// <summary>
	/// Returns the damage counted against the stone: 0 when a super drill or a smash roll breaks it
	/// outright, otherwise the damage applied, which is 1 for count-skin stones whatever was
	/// passed. mapIndex picks the tile system and row and column pick the tile; column also places
	/// the break effect.
	/// </summary>
	public int SetDamage( int mapIndex, int damage, int row, int column )
	{
		// While the super drill is active the stone breaks at once, whatever its HP or type.
		if( DRGameMgr.instance.IsSuperDrill() )
		{
			HP = 0;
			bDestroy = true;
			bDamaged = true;

			DRSoundMgr.instance.PlayMiningSound();

			if( DRGameMgr.instance.StoneTableData[Index].Type == DRTileData.DRTILE_TYPE.DRTILE_AVATARGROUND )
			{
				gameObject.animation.Play();
				DRSoundMgr.instance.PlaySFX( DRSoundMgr.instance.BreakAvatarSound, true, true );
				// The effect sits half a tile right of the column at the negated current player
				// row, so column 3 and row 12 give (3.5, 5, -12).
				Vector3 vEffectPos = new Vector3( column + 0.5f, 5, -DRGameMgr.instance.GetPlayer().GetCurrentRow() );
				DREffectMgr.instance.PlayBreakAvatarEffect( vEffectPos );

				Rotorz.Tile.TileSystem RTS =  DRGameMgr.instance.GetRTS( mapIndex );
				// User flag 0 on the tile records the break; unlike other stones, this tile's
				// object is not deactivated.
				RTS.GetTile( row, column ).SetUserFlag( 0, true );

				DRDataStorageMgr.instance.AddAvatarBreakScore( DRGameMgr.instance.GetPlayer().GetCurrentRow() );
				// Score scales with the player's current row: row 12 adds 1200.
				DRDataStorageMgr.instance.AddScore( DRGameMgr.instance.GetPlayer().GetCurrentRow() * 100 );
			}
			else
			{
				Rotorz.Tile.TileSystem RTS =  DRGameMgr.instance.GetRTS( mapIndex );
				// Deactivates only when the tile has a GameObject, so tiles without one are
				// skipped.
				if( RTS.GetTile( row, column ).gameObject )
					RTS.GetTile( row, column ).gameObject.SetActive( false );
			}

			return 0;
		}

		// The smash ratio acts as a percentage against a roll from 0 to 100: with ratio 25, a roll
		// of 17.3 breaks the stone and a roll of 40 falls through to normal damage. A ratio of 0
		// or less skips the roll.
		if( DRGameMgr.instance.GetSmashRatio() > 0.0f )
		{
			float fRandom = UnityEngine.Random.Range( 0.0f, 100.0f );
			if( DRGameMgr.instance.GetSmashRatio() >= fRandom )
			{
				HP = 0;
				bDestroy = true;
				bDamaged = true;

				DRSoundMgr.instance.PlayMiningSound();
				if( DRGameMgr.instance.StoneTableData[Index].Type == DRTileData.DRTILE_TYPE.DRTILE_AVATARGROUND )
				{
					gameObject.animation.Play();
					DRSoundMgr.instance.PlaySFX( DRSoundMgr.instance.BreakAvatarSound, true, true );
					Vector3 vEffectPos = new Vector3( column + 0.5f, 5, -DRGameMgr.instance.GetPlayer().GetCurrentRow() );
					DREffectMgr.instance.PlayBreakAvatarEffect( vEffectPos );

					Rotorz.Tile.TileSystem RTS =  DRGameMgr.instance.GetRTS( mapIndex );
					RTS.GetTile( row, column ).SetUserFlag( 0, true );
					
					DRDataStorageMgr.instance.AddAvatarBreakScore( DRGameMgr.instance.GetPlayer().GetCurrentRow() );
					DRDataStorageMgr.instance.AddScore( DRGameMgr.instance.GetPlayer().GetCurrentRow() * 100 );
				}
				else
				{
				Rotorz.Tile.TileSystem RTS =  DRGameMgr.instance.GetRTS( mapIndex );
					if( RTS.GetTile( row, column ).gameObject )
						RTS.GetTile( row, column ).gameObject.SetActive( false );
				}

				return 0;
			}
		}

		// Count-skin stones ignore the incoming damage and lose exactly one point per hit, so HP
		// counts the hits left.
		if( DRGameMgr.instance.StoneTableData[Index].Type == DRTileData.DRTILE_TYPE.DRTILE_COUNTSKIN )
		{
			damage = 1;
		}

		// HP 5 hit for 8 drops to -3, is set back to 0 below, and the method still returns 8.
		HP -= damage;

		DRSoundMgr.instance.PlayMiningSound();

		// This breaking path sets bDestroy but leaves bDamaged as it was.
		if( HP <= 0 )
		{
			HP = 0;
			bDestroy = true;

			if( DRGameMgr.instance.StoneTableData[Index].Type == DRTileData.DRTILE_TYPE.DRTILE_AVATARGROUND )
			{
				gameObject.animation.Play();
				DRSoundMgr.instance.PlaySFX( DRSoundMgr.instance.BreakAvatarSound, true, true );
				Vector3 vEffectPos = new Vector3( column + 0.5f, 5, -DRGameMgr.instance.GetPlayer().GetCurrentRow() );
				DREffectMgr.instance.PlayBreakAvatarEffect( vEffectPos );

				Rotorz.Tile.TileSystem RTS =  DRGameMgr.instance.GetRTS( mapIndex );
				RTS.GetTile( row, column ).SetUserFlag( 0, true );

				DRDataStorageMgr.instance.AddAvatarBreakScore( DRGameMgr.instance.GetPlayer().GetCurrentRow() );
				DRDataStorageMgr.instance.AddScore( DRGameMgr.instance.GetPlayer().GetCurrentRow() * 100 );

				return damage;
			}else
			{
				Rotorz.Tile.TileSystem RTS =  DRGameMgr.instance.GetRTS( mapIndex );
				if( RTS.GetTile( row, column ).gameObject )
					RTS.GetTile( row, column ).gameObject.SetActive( false );

				return damage;
			}

		}

		// A surviving stone shows the soft crack after its first hit and the hard crack on every
		// later one; renderer.material gives this renderer its own material copy, so other stones
		// keep their look.
		if( bDamaged )
			gameObject.renderer.material.SetTexture( "_BrokenTex", DRTileEraseMgr.instance.hardBrokenTile );
		else
			gameObject.renderer.material.SetTexture( "_BrokenTex", DRTileEraseMgr.instance.softBrokenTile );
		
		bDamaged = true;

		return damage;
	}

	public bool IsDamaged()
	{
		return bDamaged;
	}

	public bool IsDestroy()
	{
		return bDestroy;
	}

	/// <summary>
	/// StartCoroutine runs only while this stone's GameObject is active.
	/// </summary>
	public void LoadKakaoAvatarImage( string url )
	{
		StartCoroutine( coLoadKakaoAvatarImage( url ) );
	}
	IEnumerator coLoadKakaoAvatarImage( string url )
	{
		// The default photo shows at once and stays if the download fails.
		gameObject.renderer.material.SetTexture( "_MainTex", DRAvatarBreakMgr.instance.DefaultUserPhoto );

		using ( WWW www = new WWW( url ) )
		{
			// Waits until the request finishes; a null error means the texture arrived and
			// replaces the default, and the using block disposes the request afterwards.
			yield return www;
			if( www.error == null )
			{
				gameObject.renderer.material.SetTexture( "_MainTex", www.texture );
			}
		}
	}
}
