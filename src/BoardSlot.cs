/*
 * Holds one board position's power and shows it on screen. ActivateBoardPower chooses a sprite and
 * short label for each power, and ResetSpecials returns the slot to None with the grey sprite and
 * an empty label.
 */
using UnityEngine;

public class BoardSlot : MonoBehaviour 
{
	private BoardPower m_BoardPower;

	public BoardPower BoardPower
	{
		get { return m_BoardPower; }
	}

	public void ActivateBoardPower(BoardPower power)
	{
		m_BoardPower = power;

		if (m_BoardPower == BoardPower.DoubleWord)
		{
			SetSprite("tile_space_red");
			SetLabel("DW");
		}
		else if (m_BoardPower == BoardPower.TripleWord)
		{
			SetSprite("tile_space_orange");
			SetLabel("TW");
		}
		else if (m_BoardPower == BoardPower.AttackAll)
		{
			SetSprite("tile_space_grey_whitearrow");
			SetLabel("ALL");
		}
		else if (m_BoardPower == BoardPower.DoubleLetter)
		{
			SetSprite("tile_space_blue");
			SetLabel("DL");
		}
		else if (m_BoardPower == BoardPower.TripleLetter)
		{
			SetSprite("tile_space_green");
			SetLabel("TL");
		}
		else
		{
			// Any other power, None included, only swaps the sprite and keeps whatever label was
			// there before.
			SetSprite("tile_space_grey");
		}
	}

	public void ResetSpecials()
	{
		m_BoardPower = BoardPower.None;
		SetSprite("tile_space_grey");
		SetLabel("");
	}

	public void SetSprite (string spriteName)
	{
		this.gameObject.GetComponent<UISprite>().spriteName = spriteName;
	}

	public void SetLabel (string labelText)
	{
		// Writes to the first UILabel found on this object or its children.
		this.gameObject.transform.GetComponentInChildren<UILabel>().text = labelText;
	}
}
