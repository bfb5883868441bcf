/*
 * Holds one board tile's letter, score, power-up and label and sprite references, and its movement
 * values. It switches the confuse and ink animator flags, and resets or strips a power-up by
 * restoring the letter's own score from the tile spawner.
 */
using UnityEngine;
using RPGSystem;

public class Tile : MonoBehaviour 
{
	public float transitionTimer;
	public float transitionTotalTime;
	public float fLerpValue;
	public Vector3 startPos;
	public Vector3 targetPos;
	public Vector3 homePosition;
	public int score = 1;
	public char letter = 'A';
	public RPGSystem.SPowerUpInfo powerUpInfo;
	public UISprite DeleteSprite;
	public UISprite BonusSprite;
	public UILabel BonusLabel;
	public UISprite[] tileSprites;
	public UILabel letterLabel;
	public UILabel scoreLabel;
	public GameObject sparkleBack;
	public GameObject sparkleFront;
	public Animator tileAnimator;

	public bool isInPlay;
	Color tileLetterDefaultColor;
	Color tileScoreDefaultColor;

	/// <summary>
	/// Caches the label colours set in the scene so they can be restored after a power-up changes
	/// them.
	/// </summary>
	public void Start()
	{
		tileLetterDefaultColor = letterLabel.color;
		tileScoreDefaultColor = scoreLabel.color;
	}

	public void SelectTile(bool bSelect)
	{
		if (bSelect)
		{
		}
		else
		{
		}
	}

	public void vActivateConfuseOnTile()
	{
		tileAnimator.SetBool ("ConfuseActive", true);
	}

	public void vDeactivateConfuseOnTile()
	{
		tileAnimator.SetBool ("ConfuseActive", false);
	}

	public void vActivateInkOnTile()
	{
		tileAnimator.SetBool ("InkActive", true);
	}
	
	public void vDeactivateInkOnTile()
	{
		tileAnimator.SetBool ("InkActive", false);
	}

	/// <summary>
	/// Sets the same sprite name on every non-null entry of tileSprites; null entries are skipped.
	/// </summary>
	public void vSetTileColor(string newTextureName)
	{
		foreach (UISprite currSprite in tileSprites)
		{
			if (currSprite)
			{
				currSprite.GetComponent<UISprite>().spriteName = newTextureName;
			}
		}
	}

	public void vSetBorder(bool bShow)
	{
		letterLabel.enabled = bShow;
		scoreLabel.enabled = bShow;
	}

	public void setLetter(char _letter)
	{
		letter = _letter;
		letterLabel.text = "" + letter;
	}

	public void setScore(int _score)
	{
		score = _score;
		scoreLabel.text = "" + _score;
	}

	/// <summary>
	/// Only a press down is acted on; it finds the scene's battle controller and hands this tile to
	/// it.
	/// </summary>
	void OnPress(bool bDown)
	{
		if (bDown)
		{
			BattleController battleController = (BattleController) FindObjectOfType(typeof(BattleController));
			battleController.OnTileClick(this);
		}
	}
	
	/// <summary>
	/// Returns the tile to a plain state for reuse.
	/// </summary>
	public void vReset()
	{
		// Score and label are restored only when a power-up icon exists, which undoes the hidden
		// label and the doubled score set by power-up setup.
		if (powerUpInfo != null && powerUpInfo.icon != null)
		{
			Destroy(powerUpInfo.icon);

			scoreLabel.enabled = true;
			scoreLabel.color = tileScoreDefaultColor;
			powerUpInfo.icon = null;
			setScore( TileSpawner.getCmp().nGetLetterScore(letter));
		}

		if (BonusSprite != null)
		{
			NGUITools.SetActive(BonusSprite.gameObject, false);
		}

		powerUpInfo = null;
		vSetTileColor ("tile_standard");

		// Snapping start, target and home to the current local position, with fLerpValue 1, leaves
		// no movement in progress.
		targetPos = transform.localPosition;
		startPos = targetPos;
		transitionTimer = 0f;
		transitionTotalTime = 0f;
		fLerpValue = 1f;

		homePosition = startPos;

		// Both status flags are cleared directly on the animator, matching the deactivate methods.
		tileAnimator.SetBool ("ConfuseActive", false);
		tileAnimator.SetBool ("InkActive", false);
	}
	
	/// <summary>
	/// Unlike vReset, this does nothing at all when there is no power-up icon, and leaves position
	/// and animator flags untouched.
	/// </summary>
	public void vDeletePowerup()
	{
		if (powerUpInfo != null && powerUpInfo.icon != null)
		{
			Destroy(powerUpInfo.icon);

			scoreLabel.enabled = true;
			scoreLabel.color = tileScoreDefaultColor;
			powerUpInfo.icon = null;
			setScore( TileSpawner.getCmp().nGetLetterScore(letter));

			powerUpInfo = null;
			vSetTileColor ("tile_standard");

			// The sparkle child is unparented so it stays in the scene apart from the tile.
			CFX_AutoDestructShuriken currSparkles = transform.GetComponentInChildren<CFX_AutoDestructShuriken>();
			if (currSparkles != null)
			{
				currSparkles.transform.parent = null;
			}
		}
	}
}
