/*
 * Maps string keys to fixed English display text: enemy descriptions under "Desc_" keys, numbered
 * gameplay hints, and messages about health, lives and ad-reward offers. GetText checks the keys
 * one after another using exact, case-sensitive string equality and returns the text for the first
 * match. Keys near the end of the list therefore take the most comparisons. An unmatched key
 * returns a fixed error text rather than null.
 */
using UnityEngine;

public class TextDatabase : MonoBehaviour {

	/// <summary>
	/// A null identifier matches no key, because string == handles null, so it returns the fallback
	/// text without throwing.
	/// </summary>
	public string GetText(string identifier)
	{
		// Each "Desc_" key is followed by an enemy type suffix. The text is returned whole, with
		// no substitution or formatting.
		if(identifier == "Desc_basic")
		{
			return "The Wizard's first and favorite creation-- Pinkers. His head hurts from erasing all the Wizard's spelling mistakes.";
		}
		
		if(identifier == "Desc_tentacle")
		{
			return "He's a tentacle, not a worm. Don't be confused. And he's actually one of the smarter mutants in the swamp.";
		}
		
		if(identifier == "Desc_multieye")
		{
			return "The Wizard sometimes uses Blinker for a coat rack. He doesn't really appreciate looking at the back of a coat all day, but hey, it pays the bills.";
		}
		
		if(identifier == "Desc_slug")
		{
			return "Slug is often bitter at the rest of the swamp for geting stereotyped as 'slow.' He takes a turn every two rounds! That isn't too slow at all - thank you very much.";
		}
		
		if(identifier == "Desc_blob")
		{
			return "Blob's a puker. Not the guy you want to sit next to on a 12 hour flight! Trust me. And for someone so... energetic, you'd think Blob would take a turn more than every three Rounds!";
		}

		if(identifier == "Desc_lightningbolt")
		{
			return "Do not sneak up on Bolt. He's easily startled and a bit paranoid. Maybe its because he has such low health?";
		}

		if(identifier == "Desc_octopus")
		{
			return "Octomad's likes include eating, blinking, and long swims in the swamp. He's single, and looking! Desperatly looking. As in, he'd take anything with eight legs at this point.";
		}

		if(identifier == "Desc_spikeyshell")
		{
			return "Little is known about this mysterious swampling know as Tank. And few dare attempt to get close enough to learn more!";
		}

		if(identifier == "Desc_pig")
		{
			return "This little pig lost his house to Hurricane Wolf a couple years ago. He's waiting on FEMA for his promised new hay house.";
		}

		if(identifier == "Desc_healer")
		{
			return "Tinker can heal other Scroodles with her wand. You would think she'd get a thank-you every once and a while, but nooooo. Everybody is too busy trying to spell to be polite!";
		}

		if(identifier == "Desc_clock")
		{
			return "This magic time piece casts the Speed Up spell which doubles the speed of the Round timer. Take him out to end his spell!";
		}
		
		if(identifier == "Desc_mirror")
		{
			return "Narcissus is omniscient. He's also smug. Just because you know everything doesn't mean he always has to be a know-it-all? But yeah, he's smart.";
		}

		if(identifier == "Desc_frog")
		{
			return "He swears he's a prince. Only one way to find out! Where are you going?";
		}

		if(identifier == "Desc_wolf")
		{
			return "Sneaky and smart, the Big Bad Wolf is also extremly vain. He's always looking in the mirror and remarking at what 'Big, White Teeth' he has.";
		}

		if(identifier == "Desc_ghost")
		{
			return "Booyay is a ghost, and no, he's not from some 80s arcade game. He's his own ghost and here to show the world!";
		}

		if(identifier == "Desc_bat")
		{
			return "A vampire bat with hypnotic eyes, Trinkle gains a portion of his health back when he attacks. Beware the bat!";
		}

		if(identifier == "Desc_vampire")
		{
			return "He vants, to suck, your health! Vlad is a tough Scroodle and has the ability to drain health when he attacks.";
		}

		if(identifier == "Desc_grimreaper")
		{
			return "A dangerous foe, Reaper will cast his 'Death' spell if he gets the chance! Erase him before you're a goner!";
		}

		if(identifier == "Desc_stapler")
		{
			return "Milton is tired of getting squeezed all the time and ready to show that Staplers are more than just paperweights!";
		}

		if(identifier == "Desc_strongeraser")
		{
			return "Stronger than his brother, smarteraser is one of the wizard's craziest creations. smarteraser can ONLY get erased by words starting with a specific letter!";
		}

		if(identifier == "Desc_smarteraser")
		{
			return "Smarter than his brother, Profersor Blue can ONLY get attacked by a specific letter!";
		}

		if(identifier == "Desc_rolodex")
		{
			return "Dex can ONLY get erased by words starting with a specific letter. But unlike with the erasers, he can switch his weakness letter during his turn!";
		}

		if(identifier == "Desc_strongcupcake")
		{
			return "A strong pastry, Sweetie is made with four infused with iron for extra touhgness.";
		}

		if(identifier == "Desc_smartcupcake")
		{
			return "As smart as she is delicious, Recipe is dangerously good at forming words.";
		}

		if(identifier == "Desc_jiggler")
		{
			return "Jiggler's main claim to fame is a short commercial done with Bill Cosby 20 years ago. Oh, and Jiggler can duplicate in two making him extra hard to erase.";
		}

		if(identifier == "Desc_baker")
		{
			return "The head of the Wizard's kitchen! Take him out quick before he cooks up a new batch of cupcakes!";
		}

		// The hints run Hint1 through Hint13 with no gaps; keys such as Hint0 or Hint14 fall
		// through to the fallback.
		if(identifier == "Hint1")
		{
			return "Hint: Tap a Scroodle in Level Preview to check its stats.";
		}

		if(identifier == "Hint2")
		{
			return "Hint: Choose which Scroodle to erase first strategically.";
		}

		if(identifier == "Hint3")
		{
			return "Hint: Avoid poison letter tiles.";
		}

		if(identifier == "Hint4")
		{
			return "Hint: DL = Double Letter score.";
		}

		if(identifier == "Hint5")
		{
			return "Hint: Some Scroodles are smarter than others!";
		}

		if(identifier == "Hint6")
		{
			// The bracketed six-digit hex values are colour markup that NGUI labels render as
			// colour changes when encoding is on; otherwise they show up literally.
			return "[ffffff]Hint: Scroodle = [ff0000]Sc[ffffff]ribble and D[ff0000]oodle[ffffff]!";
		}

		if(identifier == "Hint7")
		{
			return "Hint: TURN NUMBER = Rounds until a Scroodle takes a turn.";
		}

		if(identifier == "Hint8")
		{
			return "Hint: Fewer rounds = higher score.";
		}

		// Hint9 through Hint13 have no "Hint:" prefix, so they appear exactly as written.
		if(identifier == "Hint9")
		{
			return "'DW' = Double Word score.";
		}

		if(identifier == "Hint10")
		{
			return "ALL = Target all enemy Scroodles.";
		}

		if(identifier == "Hint11")
		{
			return "Heart power-ups refill your health.";
		}

		if(identifier == "Hint12")
		{
			return "Equip different heroes in the store.";
		}

		if(identifier == "Hint13")
		{
			return "Defeat a Scroodle to cancel its spell.";
		}

		// These messages are plain text only; this lookup does not restore health or change lives.
		if(identifier == "RegainedHealth")
		{
			return "You regained half of your health back! NICE! Good luck!";
		}

		if(identifier == "BackInGame")
		{
			return "YOU'RE BACK IN THE GAME!";
		}

		if(identifier == "OutOfLives")
		{
			return "OUT OF LIVES!";
		}

		if(identifier == "WizardFeelsBad")
		{
			return "Oh, no, it seems you are out of lives and can't play levels for a while. I feel SO bad. Really, I do. This is my 'I'm feeling bad face'.";
		}

		// The coin amounts appear only in the wording; nothing here grants coins or plays an ad.
		if(identifier == "FiveCoinsOffer")
		{
			return "Want to earn FIVE coins by watching a short ad? I only ask because I feel sorry for you.";
		}

		if(identifier == "TenCoinsOffer")
		{
			return "Want to earn TEN coins by watching a short ad? That's a pretty good deal";
		}

		if(identifier == "FifteenCoinsOffer")
		{
			return "Want to earn FIFTEEN coins by watching an ad? I'm going broke giving away all these coins!";
		}

		if(identifier == "MoreHealthOffer")
		{
			return "Wanna watch a quick ad to raise your hero's health by a point? It'll help you live longer.";
		}

		if(identifier == "MoreTimeOffer")
		{
			return "Wanna watch a quick ad to give your hero an extra second time-bonus? You'll have more time to think of a word.";
		}

		// A caller can detect a missing key only by comparing the result against this exact text.
		return "Can't find the string!!!!";
	}
}
