/*
 * Plays one timed presentation step for a spell. Start shows an optional fading battle message,
 * visual effect and sound. Update counts the timer down, and when it runs out, any board slots
 * hidden for a message are shown again before done is set.
 */
using UnityEngine;

public class ActionInfo
{
    public string vfx;
    public string sound;
    public GameObject vfxTarget;
    public float actionTime;
    public string message;
}


public class Action
{
    public ActionInfo info;
    /// <summary>
    /// The owning spell reads this every frame and drops the action once it is true.
    /// </summary>
    public bool done = false;
    public float timer = 1.0f;
    BattleController battleController;
    bool bRestoreTiles = false;


    public void Start()
    {
        done = false;
        // Start resets the timer from info, so info must be assigned before Start is called; the
        // field's starting value of 1 is always replaced here.
        timer = info.actionTime;

        battleController = (BattleController)GameObject.FindObjectOfType(typeof(BattleController));

        if (info.message != null)
        {
            GameObject BattleText = GameObject.Find("BattleText");
            if (BattleText)
            {
                UILabel label = BattleText.GetComponent<UILabel>();
                if (label != null)
                {
                    label.text = info.message;
                    label.alpha = 1.0f;
                    TweenAlpha.Begin(label.gameObject, info.actionTime, 0.0f);
                }

            }

            // Board slots are hidden only while a message is showing; the flag tells Done to
            // restore them.
            battleController.SetBoardSlotsVisible(false, 99);
            bRestoreTiles = true;
        }

        if (info.vfx != null && info.vfxTarget != null)
        {
            VFXPlayer player = GameObject.FindObjectOfType(typeof(VFXPlayer)) as VFXPlayer;
            if (player)
            {
                player.PlayNamedEffect(info.vfx, info.vfxTarget.transform.position);
            }
        }

        if (info.sound != null)
        {
            SFXPlayer player = GameObject.FindObjectOfType(typeof(SFXPlayer)) as SFXPlayer;
            if (player)
            {

                player.PlayNamedSound(info.sound);
            }
        }
    }

    public void Update()
    {
        timer -= Time.deltaTime;

        if (timer <= 0.0f)
        {
            // Clamped so that a long frame leaves no negative remainder; for example, 0.05 left
            // minus a 0.1 frame gives 0.
            timer = 0.0f;
            Done();
            done = true;
        }
    }

    private void Done()
    {
        if(bRestoreTiles){
            battleController.SetBoardSlotsVisible(true,99);
        }
    }
}
