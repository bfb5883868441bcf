/*
 * Runs the buy-shuffles popup both on the front-end map and in a battle. EnterGetShuffles flags
 * the active context, refreshes the coin display and plays the popup animation. Buy5Shuffles and
 * Buy10Shuffles spend in-game coins through Unibiller, add shuffles to the save, close the popup
 * and show a shared congratulations panel. ExitGetShuffles closes the popup with the reversed
 * animation. When both frontEndUI and battleController are set, the front-end branch wins on entry
 * and exit.
 */
using UnityEngine;
using System.Collections;

public class ShuffleController : MonoBehaviour
{
    public UILabel Shuffle_Count_Label;
    public Coins CoinScript;
    public GameObject CongratsGameobject;
    public GameObject CongratsButtonGameobject;
    public FrontEndUI frontEndUI;
    public BattleController battleController;
    public Animator buyShufflesAnimator;
    public UILabel CongratsTitleText;
    public UILabel CongratsBodyText;
    public UILabel CongratsButtonText;

    public SFXPlayer sfxPlayer;

    public GameObject BuyShufflesGameobject;
    public AARManager AARScript;
    public GameObject CoinbarGameObject;
    public GameObject BuyShufflesPurpleButtonGameobject;

    public void Buy5Shuffles()
    {

        // The balance is read again in the branch that initialises billing, so the price check
        // uses the value read after Initialise.
        decimal currentCoins = Unibiller.GetCurrencyBalance("coins");

        if (Unibiller.Initialised)
        {
            if (CoinScript != null)
            {
                CoinScript.RefreshCoinsDisplay();
            }
        }
        else
        {
            Unibiller.Initialise();

            if (CoinScript != null)
            {
                CoinScript.RefreshCoinsDisplay();
            }
            currentCoins = Unibiller.GetCurrencyBalance("coins");
        }

        // With enough coins, the price is debited and five shuffles are added (for example, 2
        // becomes 7). The game is saved before any screen changes.
        if (currentCoins >= PersistentData.iBuyFiveShufflesPrice)
        {
            //coins successfully used
            Unibiller.DebitBalance("coins", PersistentData.iBuyFiveShufflesPrice);


            //Shuffle gift
            SaveGameData.iShuffles += 5;
            SaveSystem.SaveGame();

            if (Shuffle_Count_Label != null)
            {
                Shuffle_Count_Label.text = (SaveGameData.iShuffles).ToString();
            }

            // Passing false leaves the battle's pause state as it is while the congratulations
            // panel opens.
            ExitGetShuffles(false);
            CongratsShuffles();
        }
        else
        {
            // With too few coins nothing is debited, and the get-coins screen opens instead;
            // CoinScript must be assigned for this path.
            CoinScript.EnterGetCoins();
        }
    }

    public void Buy10Shuffles()
    {

        decimal currentCoins = Unibiller.GetCurrencyBalance("coins");

        if (Unibiller.Initialised)
        {
            if (CoinScript != null)
            {
                CoinScript.RefreshCoinsDisplay();
            }
        }
        else
        {
            Unibiller.Initialise();

            if (CoinScript != null)
            {
                CoinScript.RefreshCoinsDisplay();
            }
            currentCoins = Unibiller.GetCurrencyBalance("coins");
        }

        // Follows the same flow as Buy5Shuffles, with the ten-shuffle price and ten shuffles
        // added.
        if (currentCoins >= PersistentData.iBuyTenShufflesPrice)
        {
            //coins successfully used
            Unibiller.DebitBalance("coins", PersistentData.iBuyTenShufflesPrice);


            //Shuffle gift
            SaveGameData.iShuffles += 10;
            SaveSystem.SaveGame();

            if (Shuffle_Count_Label != null)
            {
                Shuffle_Count_Label.text = (SaveGameData.iShuffles).ToString();
            }

            ExitGetShuffles(false);
            CongratsShuffles();
        }
        else
        {
            CoinScript.EnterGetCoins();
        }
    }

    public void CongratsShuffles()
    {
        // In battle, the shuffle tile is shown again, and the battle switches from the
        // buy-shuffles flag to the congratulations flag.
        if (battleController != null)
        {//engage in battle
            NGUITools.SetActive(battleController.ShuffleTile, true);
            battleController.inBuyShuffles = false;
            battleController.inHealthCongrats = true;

            NGUITools.SetActive(BuyShufflesPurpleButtonGameobject, false);
        }

        if (AARScript != null)
        {
            // Records on the AARManager that shuffles were bought.
            AARScript.bBoughtShuffles = true;
        }


        NGUITools.SetActive(CongratsGameobject, true);
        if (CongratsButtonGameobject != null)
        {
            NGUITools.SetActive(CongratsButtonGameobject, true);
        }
        if (CoinScript != null)
        {
            CoinScript.RefreshCoinsDisplay();
        }

        // The congratulations panel is shared, so its title, body and button texts are set each
        // time it opens.
        CongratsTitleText.text = "YOU GOT SHUFFLES";
        CongratsBodyText.text = "YOU NOW HAVE MORE SHUFFLES TO USE!";
        CongratsButtonText.text = "OK";
        sfxPlayer.PlayNamedSound("StarFill_1");
    }

    public void ExitShuffleButtonPush()
    {
        ExitGetShuffles(true);
    }

    public void ExitGetShuffles(bool bUnpause)
    {
        if (frontEndUI != null)
        {
            frontEndUI.inGetShuffles = false;
            frontEndUI.InMap = true;
        }
        else if (battleController != null)
        {
            NGUITools.SetActive(CoinbarGameObject, false);
            // Only the close button passes true; a purchase closes the popup without unpausing.
            if (bUnpause)
            {
                battleController.vPause(false);
            }
            battleController.inBuyShuffles = false;
        }
        StartCoroutine(ExitShuffleScreenGo());
    }

    public IEnumerator ExitShuffleScreenGo()
    {
        if (sfxPlayer != null)
        {
            sfxPlayer.PlayNamedSound("Popup");
        }
        else if (battleController != null)
        {
            battleController.inBuyShuffles = false;
        }
        // The popup stays active during the 0.5-second reversed animation and is hidden only after
        // that wait.
        buyShufflesAnimator.Play("AddLivesAnimBackwards");
        yield return new WaitForSeconds(.5f);
        NGUITools.SetActive(BuyShufflesGameobject, false);
    }

    public void EnterGetShuffles()
    {
        if (sfxPlayer != null)
        {
            sfxPlayer.PlayNamedSound("Popup");
        }
        if (frontEndUI != null)
        {
            frontEndUI.inGetShuffles = true;
            frontEndUI.InMap = false;
        }
        else if (battleController != null)
        {
            battleController.inBuyShuffles = true;
            NGUITools.SetActive(CoinbarGameObject, true);
        }

        // Billing is initialised on demand, so the coin display refresh runs after Initialise.
        if (Unibiller.Initialised)
        {
            if (CoinScript != null)
            {
                CoinScript.RefreshCoinsDisplay();
            }
        }
        else
        {
            Unibiller.Initialise();

            if (CoinScript != null)
            {
                CoinScript.RefreshCoinsDisplay();
            }

        }

        NGUITools.SetActive(BuyShufflesGameobject, true);
        // Plays the "AddLivesAnim" clip; ExitShuffleScreenGo plays its backwards version to close
        // the popup.
        buyShufflesAnimator.Play("AddLivesAnim");
    }
}
