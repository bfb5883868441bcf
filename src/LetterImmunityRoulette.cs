/*
 * Picks a new weakness letter for the caster's letter immunity effect. CanExecute lets it fire on
 * roughly half of its checks, and OnBegin stores the caster's immunity label. In Casting it draws
 * a random letter outside an excluded set and shows it on that label; if the caster has no
 * immunity effect, the cast changes nothing.
 */
using UnityEngine;

public class LetterImmunityRoulette : Spell
{
	LetterImmunityLabel affectedLabel = null;
    public LetterImmunityRoulette(CharacterBase user)
        : base(user)
    {
        Info.Add("chance", 0.5f);
		m_DisplayName = "LetterImmunityRoulette";
		m_ShowAbility = false;
    }

    public override bool CanExecute()
    {
        if (!base.CanExecute())
            return false;

        float value = Random.value;

        // "chance" is the probability of not firing: with 0.5, a roll of 0.7 passes and a roll of
        // 0.3 fails.
        if (value > (float)Info["chance"])
        {
            return true;
        }

        return false;
    }

    protected override void OnCast()
    {
        base.OnCast();

        if (m_User.HasStatusEffect(typeof(LetterImmunityEffect)))
        {
            LetterImmunityEffect letterImmunityEffect = (LetterImmunityEffect)m_User.GetStatusEffectOfType(typeof(LetterImmunityEffect));

            letterImmunityEffect.weaknessLetter = (char)Random.Range(65, 90);


            //Make sure we pick only letters that needbe weakned - vowels and X,K,J,Z and Q are impossible and/or too easy!
            while (

                letterImmunityEffect.weaknessLetter == 'X'||
                letterImmunityEffect.weaknessLetter == 'Q'||
                letterImmunityEffect.weaknessLetter == 'U'||
                letterImmunityEffect.weaknessLetter == 'I'||
                letterImmunityEffect.weaknessLetter == 'O'||
                letterImmunityEffect.weaknessLetter == 'K'||
                letterImmunityEffect.weaknessLetter == 'J'||
                letterImmunityEffect.weaknessLetter == 'E'||
                letterImmunityEffect.weaknessLetter == 'V'||
                letterImmunityEffect.weaknessLetter == 'Z'


            )
            {
                // Draws again until the letter falls outside the excluded set, so this loop may
                // run several times.
                letterImmunityEffect.weaknessLetter = (char)Random.Range(65, 90);
            }

            // Without a label, the new letter is still stored on the effect; only its display is
            // skipped.
            if (affectedLabel != null)
            {
                affectedLabel.text = letterImmunityEffect.weaknessLetter.ToString();
            }
            else
            {
                Debug.Log("Letter Immunity text cannot be updated as LetterWeaknessLabel is null!");
            }
        }
    }

	protected override void OnBegin ()
	{
		base.OnBegin ();

		// Looked up here because Began comes before Casting, so OnCast can update this label.
		affectedLabel = m_User.GetComponentInChildren<LetterImmunityLabel>();

		//add casting action
		ActionInfo castActionInfo = new ActionInfo();
		castActionInfo.actionTime = 3.0f;
		castActionInfo.sound = "Roulette";
		AddAction(SpellPhase.Casting.ToString(), castActionInfo);


	}


}
