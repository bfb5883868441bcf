/*
 * Rebuilds the mail list from WordGameSocial.facebookMail each time RefreshMail runs. It first
 * destroys every row in the grid, then adds one row for each request whose "data" string equals
 * one of four markers: life request, life gift, key request or key gift. Each kind has its own
 * prefab, and the raw request JSON is handed to that row's GiftPrefab. Requests with any other
 * data are deleted on Facebook instead of being shown. Grid layout and scroll position are reset
 * after clearing and again after filling, so the list starts at the top with no gaps.
 */
using UnityEngine;
using System;
using System.Collections;
using Facebook;
using WyrmTale;

public class MailScreen : MonoBehaviour
{
    /// <summary>
    /// Every child of this grid is destroyed on each refresh, so the grid must hold nothing but
    /// mail rows.
    /// </summary>
    public UIGrid myGrid;
    public UIScrollView myScrollView;
    /// <summary>
    /// There is one prefab per mail kind, and each needs a GiftPrefab component. A row without one
    /// is still added but gets no name and no request info.
    /// </summary>
    public GameObject SendLifePrefab;
    public GameObject AcceptLifePrefab;
    public GameObject SendKeyPrefab;
    public GameObject AcceptKeyPrefab;

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Returns silently if either view reference is unassigned. Otherwise it always clears before
    /// reading the mail, so a null mail list leaves an empty grid.
    /// </summary>
    public void RefreshMail()
    {
        if (!myGrid)
        {
            return;
        }

        if (!myScrollView)
        {
            return;
        }

        Debug.Log("Refreshing FB mail view!");

        // Children are collected first and destroyed afterwards. Destroying while walking GetChild
        // would shrink childCount and push indices out of range.
        ArrayList all_children = new ArrayList();

        // i holds the child count, read once; j walks from 0 to i-1.
        for (int i = myGrid.transform.childCount, j = 0; j < i; j++)
        {
            all_children.Add(myGrid.transform.GetChild(j).gameObject);
        }

        foreach (UnityEngine.Object o in all_children)
        {
            NGUITools.DestroyImmediate(o);
        }

        all_children.Clear();
        // Repositioning right after clearing keeps the view collapsed when the null-mail return
        // below is taken.
        myGrid.Reposition();
        myScrollView.ResetPosition();

        if (WordGameSocial.facebookMail == null)
        {
            myGrid.Reposition();
            myScrollView.ResetPosition();
            return;
        }



        // Each entry's "data" string picks the row kind by exact string equality. The four
        // branches differ only in the prefab they use.
        foreach (WyrmTale.JSON request in WordGameSocial.facebookMail)
        {
            string id_data = request["data"] as string;
            if (id_data == WordGameSocial.LifeRequestData)
            {
                Debug.Log("Found a life request!");

                GameObject newRequestMail = NGUITools.AddChild(myGrid.gameObject, SendLifePrefab);
                // Copies the prefab's own scale onto the instance, replacing the scale AddChild
                // assigns.
                newRequestMail.transform.localScale = SendLifePrefab.transform.localScale;

                if (newRequestMail)
                {
                    GiftPrefab gift = newRequestMail.GetComponent<GiftPrefab>();
                    if (gift)
                    {
                        // The sender comes from the nested "from" object. If it is missing, the
                        // row keeps no name and SetRequestInfo is never called.
                        JSON fromInfo = (request["from"] as WyrmTale.JSON);

                        if (fromInfo != null)
                        {
                            gift.fbName.text = fromInfo["name"] as string;
                            gift.SetRequestInfo(request);             //Set its request ID so we can figure out who to send the life to and delete later.
                        }
                    }
                }
            }

            else if (id_data == WordGameSocial.LifeGrantData)
            {
                Debug.Log("Someone granted you a life!");

                GameObject newRequestMail = NGUITools.AddChild(myGrid.gameObject, AcceptLifePrefab);
                newRequestMail.transform.localScale = AcceptLifePrefab.transform.localScale;

                if (newRequestMail)
                {
                    GiftPrefab gift = newRequestMail.GetComponent<GiftPrefab>();
                    if (gift)
                    {
                        JSON fromInfo = (request["from"] as WyrmTale.JSON);

                        if (fromInfo != null)
                        {
                            gift.fbName.text = fromInfo["name"] as string;
                            gift.SetRequestInfo(request);             //Set its request ID so we can figure out who to send the life to and delete later.
                        }
                    }
                }
            }

            else if (id_data == WordGameSocial.KeyRequestData)
            {
                Debug.Log("Found a key request!");

                GameObject newRequestMail = NGUITools.AddChild(myGrid.gameObject, SendKeyPrefab);
                newRequestMail.transform.localScale = SendKeyPrefab.transform.localScale;

                if (newRequestMail)
                {
                    GiftPrefab gift = newRequestMail.GetComponent<GiftPrefab>();
                    if (gift)
                    {
                        JSON fromInfo = (request["from"] as WyrmTale.JSON);

                        if (fromInfo != null)
                        {
                            gift.fbName.text = fromInfo["name"] as string;
                            gift.SetRequestInfo(request);             //Set its request ID so we can figure out who to send the life to and delete later.
                        }
                    }
                }
            }

            else if (id_data == WordGameSocial.KeyGrantData)
            {
                Debug.Log("Someone granted you a key!");

                GameObject newRequestMail = NGUITools.AddChild(myGrid.gameObject, AcceptKeyPrefab);
                newRequestMail.transform.localScale = AcceptKeyPrefab.transform.localScale;

                if (newRequestMail)
                {
                    GiftPrefab gift = newRequestMail.GetComponent<GiftPrefab>();
                    if (gift)
                    {
                        JSON fromInfo = (request["from"] as WyrmTale.JSON);

                        if (fromInfo != null)
                        {
                            gift.fbName.text = fromInfo["name"] as string;
                            gift.SetRequestInfo(request);             //Set its request ID so we can figure out who to send the life to and delete later.
                        }
                    }
                }
            }

            else
            {
                // Entries with an unrecognised data marker are deleted on Facebook by their
                // request id, so they never get a row.
                FB.API(request["id"] as string, Facebook.HttpMethod.DELETE, FacebookRequestDeletedCallback);
            }
        }

        // A final layout pass places the rows just added and scrolls back to the top.
        myGrid.Reposition();
        myScrollView.ResetPosition();
    }

    /// <summary>
    /// Only failures are reported. A successful delete needs no local change because the entry
    /// never got a row.
    /// </summary>
    public void FacebookRequestDeletedCallback(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            return;
        }
    }
}
