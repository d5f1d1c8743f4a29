/*
 * Keeps the player's saved profile in step with a remote PHP backend and fills Unity UI
 * leaderboards from the JSON arrays the server returns. Each board loader clears the row
 * highlights, shows a loading panel and starts four coroutines at once. One fetches the player's
 * rank into a private rank field, one fetches the entry ranked just above, one the entry just
 * below, and one the top ten, which also lays out the panel from that rank field. In the Text and
 * Image arrays, rows 0–9 are the top ten, row 10 the entry above, row 11 the player and row 12 the
 * entry below. Per-player requests post the PlayerPrefs userid as id, a value InsertUser stores
 * from the server's reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// Its arrays and panels are wired in the Unity inspector. It keeps the player's last fetched rank
/// for each board in private fields, which the top-ten coroutines read to choose between the two
/// layouts.
/// </summary>
public class RankingController : MonoBehaviour
{
    /// <summary>
    /// Row-indexed label arrays. txtRank, txtUsername, txtScore, txtTime and txtNumgoal serve the
    /// main boards; txtRankChallenge, txtUsernameChallenge, txtDafe, txtMove and txtObject serve
    /// the challenge boards. Code writes indices 0 through 12, so each array needs at least 13
    /// elements. In this declaration, an inline new Text[13] applies only to the field it directly
    /// follows.
    /// </summary>
    public Text[] txtRank,txtUsername = new Text[13], txtUsernameChallenge, txtDafe, txtMove, txtObject, txtScore = new Text[13],txtTime = new Text[13],txtNumgoal = new Text[13],txtRankChallenge;
    /// <summary>
    /// On each board loader, imggold or imggoldChallenge has exactly one of its first three entries
    /// switched on, one per board. imgGreen and imgGreenChallenge highlight the player's top-ten
    /// row at index rank minus 1.
    /// </summary>
    public Image[] imggoldChallenge, imggold, imgGreenChallenge, imgGreen;
    /// <summary>
    /// sprBall is indexed by ball id minus 1, so id 1 maps to sprBall[0]. imgBall follows the same
    /// 0–12 row layout as the main-board text arrays.
    /// </summary>
    public Sprite[] sprBall;
    public Image[] imgBall;
    /// <summary>
    /// The first three entries of panelrank, and of panelrankChallenge, are always switched
    /// together. They are shown when the player's rank is outside 1–10 and hidden when it is
    /// inside.
    /// </summary>
    public GameObject[] panelrank = new GameObject[3],panelrankChallenge;
    public GameObject panelParentLeaderboard,panelLoading,panelLeaderBoard,panelParentRankingChallegne,panelLoadingChallenge,panelRankingChallenge;
    /// <summary>
    /// The bottom offset of panelShowUsers and rectPanelRanking is 32 when the player is in the top
    /// ten and 176.5 otherwise. The larger value always goes together with showing the three
    /// panelrank entries.
    /// </summary>
    public RectTransform panelShowUsers, rectPanelRanking;
    public GameObject lineDivider, lineDividerRanking;
    /// <summary>
    /// For these ScrollRects, a verticalNormalizedPosition of 1 is the top of the content and 0.5
    /// its middle.
    /// </summary>
    public ScrollRect scrollbarRank,scrollRanking;
    public GameObject panelOnline;
    /// <summary>
    /// These hold the player's rank on each board, parsed from the server's Rankuser field; each
    /// stays 0 until a reply arrives. Each top-ten coroutine tests only its own field: a value from
    /// 1 to 10 highlights that row, and anything else, including 0, shows the neighbour panels.
    /// </summary>
    int rankUserRecord;
    int rankUserTime;
    int rankUserGoal;
    int timeuser;
    int rankUserDafe;
    int rankUserMove;
    int rankUserObject;
    /// <summary>
    /// Pushes the saved profile to the server once when the component starts. No other code here
    /// waits on that reply.
    /// </summary>
    void Start()
    {
        update_user();
    }

    bool connect;
    /// <summary>
    /// Probes connectivity by downloading an external page. Any received bytes set connect to true
    /// after half a second; a finished download with zero bytes sets it to false after 0.75
    /// seconds.
    /// </summary>
    IEnumerator IsConnected()
    {
        
        // Only whether bytes arrived is checked; the content of the page is never inspected.
        WWW www = new WWW("https://www.google.com");
        yield return www;
        if (www.isDone && www.bytesDownloaded > 0)
        {
            yield return new WaitForSeconds(.5f);
            connect=true;
        }
        else
        {
            if (www.isDone && www.bytesDownloaded == 0)
            {
                yield return new WaitForSeconds(0.75f);
                connect=false;
            }
        }
    }
    /// <summary>
    /// Asks the server about the saved userid and logs the answer. Only a body of exactly YES takes
    /// the first branch; any other body logs NO, and a request error logs nothing.
    /// </summary>
    IEnumerator CheckUser()
    {
        WWWForm wwwf = new WWWForm();
        // userid falls back to 0 when no id has been stored, which is the case until InsertUser
        // has succeeded.
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/check_user.php", wwwf);

        yield return _www;
        // The reply is compared as plain text and is not parsed as JSON.
        if (_www.error == null)
        {
            if (_www.text.Equals("YES"))
            {
                print("yes");
            }
            else
            {
                print("NO");
            }
        }
    }

    /// <summary>
    /// Posts the player id and parses the reply as JSON. On a request error the body is never
    /// parsed.
    /// </summary>
    IEnumerator LoadRanking()
    {
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/get_rank_user.php", wwwf);
        yield return _www;
        if (_www.error == null)
        {
            // JsonMapper.ToObject throws on text that is not valid JSON, which ends the coroutine
            // at this point.
            JsonData data = JsonMapper.ToObject(_www.text);

            if (data.Count > 0)
            {
            }
        }
    }

    /// <summary>
    /// Registers the local profile with the server and adopts the id it returns. The reply must be
    /// a JSON array whose first element has a MaxId field. That value, parsed as an int, becomes
    /// userid, so every later request that posts id refers to this row. An empty array or a request
    /// error leaves userid unchanged.
    /// </summary>
    IEnumerator InsertUser()
    {
        WWWForm wwwf = new WWWForm();
        
            wwwf.AddField("user", PlayerPrefs.GetString("username", "null"));
            wwwf.AddField("score", PlayerPrefs.GetInt("totalRecord", 0));
            wwwf.AddField("timescore", PlayerPrefs.GetInt("totalTime", 0));
            // sumscore is sent as totalTime plus totalRecord; for example, 40 and 25 give 65. The
            // same sum fills the player's own txtNumgoal row locally, so both places must use the
            // same formula.
            wwwf.AddField("sumscore", PlayerPrefs.GetInt("totalTime", 0) + PlayerPrefs.GetInt("totalRecord", 0));
            // idball defaults to 1 because ball sprites are looked up at id minus 1; a default of
            // 0 would index sprBall[-1].
            wwwf.AddField("idball", PlayerPrefs.GetInt("idBall", 1));
            wwwf.AddField("numgoal", PlayerPrefs.GetInt("numgoal", 0));
            wwwf.AddField("scoreDafe", PlayerPrefs.GetInt("scoreDafe", 0));
            wwwf.AddField("scoreMove", PlayerPrefs.GetInt("scoreMove", 0));
            wwwf.AddField("scoreObject", PlayerPrefs.GetInt("scoreObject", 0));
            wwwf.AddField("cup", PlayerPrefs.GetInt("cup", 0));
            // The bundle field carries the value stored under the PlayerPrefs key versionme.
            wwwf.AddField("bundle", PlayerPrefs.GetInt("versionme", 0));
            wwwf.AddField("coin", PlayerPrefs.GetInt("coin", 0));
       
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/insert_user.php", wwwf);
        yield return _www;
        if (_www.error == null)
        {
            JsonData jsonva= JsonMapper.ToObject(_www.text);
            if (jsonva.Count>0)
            {
                // Only the first array element is read. A MaxId that is not an integer makes
                // int.Parse throw, which ends the coroutine before userid is written.
                string maxid = ((jsonva[0]["MaxId"]).ToString());

                // From here on, UpdateUser and every request that posts id use this value.
                PlayerPrefs.SetInt("userid", int.Parse(maxid));
            }
        }
        if (_www.isDone)
        {
        }
    }
    /// <summary>
    /// Public entry that starts InsertUser; each call posts a fresh insert request.
    /// </summary>
    public void insertusername()
    {
        StartCoroutine(InsertUser());
    }
    /// <summary>
    /// Sends the same profile fields as InsertUser plus the stored userid, so the row is addressed
    /// by that id. With no stored id, the default 0 is sent.
    /// </summary>
    IEnumerator UpdateUser()
    {
        WWWForm wwwf = new WWWForm();
      
            wwwf.AddField("userid", PlayerPrefs.GetInt("userid", 0));
            wwwf.AddField("user", PlayerPrefs.GetString("username", "null"));
            wwwf.AddField("score", PlayerPrefs.GetInt("totalRecord", 0));
            wwwf.AddField("timescore", PlayerPrefs.GetInt("totalTime", 0));
            wwwf.AddField("sumscore", PlayerPrefs.GetInt("totalTime", 0) + PlayerPrefs.GetInt("totalRecord", 0));
            wwwf.AddField("idball", PlayerPrefs.GetInt("idBall", 1));
            wwwf.AddField("numgoal", PlayerPrefs.GetInt("numgoal", 0));
            wwwf.AddField("scoreDafe", PlayerPrefs.GetInt("scoreDafe", 0));
            wwwf.AddField("scoreMove", PlayerPrefs.GetInt("scoreMove", 0));
            wwwf.AddField("scoreObject", PlayerPrefs.GetInt("scoreObject", 0));
            wwwf.AddField("cup", PlayerPrefs.GetInt("cup", 0));
            wwwf.AddField("bundle", PlayerPrefs.GetInt("versionme", 0));
            wwwf.AddField("coin", PlayerPrefs.GetInt("coin", 0));
       
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/update_user.php", wwwf);
        // The request is awaited, but neither its error nor its text is read, so a failed update
        // changes nothing locally.
        yield return _www;
       
    }
    public void update_user()
    {
        StartCoroutine(UpdateUser());
    }
    /// <summary>
    /// Fills the top ten of the board ranked by rankUserRecord, then lays out the panel around that
    /// rank. Rows beyond the reply's length keep their old text; for example, a 6-row reply fills
    /// rows 0–5 and leaves rows 6–9 as they were. The layout step runs whenever the request
    /// succeeded, even if the array is empty.
    /// </summary>
    IEnumerator Loadrankintotal()
    {

        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/fill_ranking_goal.php");
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                // The loop stops at 10 or at the reply's length, whichever is smaller, so a short
                // reply is never indexed past its end.
                for(int i = 0; i < 10 && i < json.Count; i++)
                {
                        // The rank label is a dot followed by the position; for example, row index
                        // 2 shows .3.
                        txtRank[i].text = "." + (i + 1).ToString();
                        txtUsername[i].text = (Fa.faConvert(((json[i]["Username"]).ToString())));
                        txtScore[i].text = (((json[i]["Score"])).ToString());
                        txtTime[i].text = (((json[i]["Time"])).ToString());
                        txtNumgoal[i].text = (((json[i]["SumScore"])).ToString());
                        // IdBall is converted through its string form, so both numeric and quoted
                        // JSON values parse. Id 1 selects sprBall[0].
                        imgBall[i].sprite = sprBall[(Convert.ToInt32((json[i]["IdBall"]).ToString()))-1];
                    
                }
            }
                // The scroll is reset to the top first, so only the branch below for ranks 8 to 10
                // moves it away.
                scrollbarRank.verticalNormalizedPosition = 1;
                
               
                // Achievement flags: ranks 1 to 5 set achivment26 and ranks 1 to 10 set
                // achivment18. So rank 4 sets both and rank 8 sets only the second. Both are only
                // ever written as 1.
                if(rankUserRecord > 0 && rankUserRecord <= 5)
                {
                    PlayerPrefs.SetInt("achivment26", 1);
                }
                // With the player in the top ten, the list gets the small bottom offset, the
                // divider is hidden, the player's row is highlighted and the three neighbour
                // panels are hidden.
                if (rankUserRecord > 0 && rankUserRecord <= 10)
                {
                    PlayerPrefs.SetInt("achivment18", 1);
                    panelShowUsers.offsetMin = new Vector2(24, 32);
                    panelShowUsers.offsetMax = new Vector2(-46, 0);
                    lineDivider.gameObject.SetActive(false);
                    if (rankUserRecord != 0)
                    {
                        // The highlight index is rank minus 1; for example, rank 1 lights
                        // imgGreen[0] and rank 10 lights imgGreen[9].
                        imgGreen[rankUserRecord - 1].gameObject.SetActive(true);
                    }
                    else
                    {
                        imgGreen[rankUserRecord].gameObject.SetActive(true);

                    }
                    // Ranks 8 to 10 move the scroll to its middle; ranks 1 to 7 leave it at the
                    // top.
                    if (rankUserRecord > 7)
                    {
                        scrollbarRank.verticalNormalizedPosition = 0.5f;
                    }
                    for(int i = 0; i < 3; i++)
                    {
                        panelrank[i].SetActive(false);
                    }
                }
                else
                {
                    // Outside the top ten, including rank 0 before any rank has arrived, the list
                    // keeps the larger bottom offset. The divider returns, all ten highlights are
                    // cleared and the neighbour panels are shown.
                    panelShowUsers.offsetMin = new Vector2(24, 176.5f);
                    panelShowUsers.offsetMax = new Vector2(-46, 0);
                    lineDivider.gameObject.SetActive(true);
                    for (int i = 0; i < 10; i++)
                    {
                        imgGreen[i].gameObject.SetActive(false);
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        panelrank[i].SetActive(true);
                    }
                }
        }
        // After yielding on the request it has always finished, so this runs on failure too. The
        // loading panel stays up two more seconds before the board is revealed.
        if (_www.isDone)
        {
            yield return new WaitForSeconds(2f);
            panelLoading.gameObject.SetActive(false);
            panelParentLeaderboard.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Does the same work as Loadrankintotal after a one-second wait. loadranktotalfirst starts it
    /// together with three other First coroutines that wait the same second.
    /// </summary>
    IEnumerator LoadrankintotalFirst()
    {
        yield return new WaitForSeconds(1f);

        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/fill_ranking_goal.php");
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                for (int i = 0; i < 10 && i < json.Count; i++)
                {



                    txtRank[i].text = "." + (i + 1).ToString();
                    txtUsername[i].text = (Fa.faConvert(((json[i]["Username"]).ToString())));
                    txtScore[i].text = (((json[i]["Score"])).ToString());
                    txtTime[i].text = (((json[i]["Time"])).ToString());
                    txtNumgoal[i].text = (((json[i]["SumScore"])).ToString());
                    imgBall[i].sprite = sprBall[(Convert.ToInt32((json[i]["IdBall"]).ToString())) - 1];

                }
            }
            // This layout block matches Loadrankintotal and reads the same rankUserRecord field,
            // so both must be changed together.
            scrollbarRank.verticalNormalizedPosition = 1;


            if (rankUserRecord > 0 && rankUserRecord <= 5)
            {
                PlayerPrefs.SetInt("achivment26", 1);
            }
            if (rankUserRecord > 0 && rankUserRecord <= 10)
            {
                PlayerPrefs.SetInt("achivment18", 1);
                panelShowUsers.offsetMin = new Vector2(24, 32);
                panelShowUsers.offsetMax = new Vector2(-46, 0);
                lineDivider.gameObject.SetActive(false);
                if (rankUserRecord != 0)
                {
                    imgGreen[rankUserRecord - 1].gameObject.SetActive(true);
                }
                else
                {
                    imgGreen[rankUserRecord].gameObject.SetActive(true);

                }
                if (rankUserRecord > 7)
                {
                    scrollbarRank.verticalNormalizedPosition = 0.5f;
                }
                for (int i = 0; i < 3; i++)
                {
                    panelrank[i].SetActive(false);
                }
            }
            else
            {
                panelShowUsers.offsetMin = new Vector2(24, 176.5f);
                panelShowUsers.offsetMax = new Vector2(-46, 0);
                lineDivider.gameObject.SetActive(true);
                for (int i = 0; i < 10; i++)
                {
                    imgGreen[i].gameObject.SetActive(false);
                }
                for (int i = 0; i < 3; i++)
                {
                    panelrank[i].SetActive(true);
                }
            }
        }
        if (_www.isDone)
        {
            yield return new WaitForSeconds(2f);
            panelLoading.gameObject.SetActive(false);
            panelParentLeaderboard.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Fetches the player's position on this board and fills row 11. Only the rank comes from the
    /// server, from the first element's Rankuser field. The name, scores and ball come from
    /// PlayerPrefs, so row 11 shows local values. An empty reply or an error leaves rankUserRecord
    /// and row 11 unchanged.
    /// </summary>
    IEnumerator Loadrankuser()
    {
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/get_goal_user.php", wwwf);
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                // rankUserRecord is also read by loadtopuser, loadbottomuser and Loadrankintotal.
                // These are started together with this coroutine, and nothing here makes them wait
                // for it, so each uses whatever value the field holds when its own reply arrives.
                rankUserRecord = int.Parse((json[0]["Rankuser"]).ToString());

                txtUsername[11].text = (Fa.faConvert(PlayerPrefs.GetString("username", "null")));
                txtTime[11].text = ((PlayerPrefs.GetInt("totalTime", 0)).ToString());
                // The local sum is totalRecord plus totalTime, the same sum InsertUser and
                // UpdateUser send as sumscore.
                txtNumgoal[11].text = ((PlayerPrefs.GetInt("totalRecord", 0) + PlayerPrefs.GetInt("totalTime", 0)).ToString());
                txtScore[11].text = (((PlayerPrefs.GetInt("totalRecord", 0))).ToString());
                txtRank[11].text = "." + (rankUserRecord).ToString();
                // The local ball id minus 1 is used; the default id of 1 gives sprBall[0].
                imgBall[11].sprite = sprBall[PlayerPrefs.GetInt("idBall", 1) - 1];
            }
        }
    }
    /// <summary>
    /// Does the same work as Loadrankuser after a one-second wait, used on the first load.
    /// </summary>
    IEnumerator LoadrankuserFirst()
    {
        yield return new WaitForSeconds(1f);

        WWWForm wwwf = new WWWForm();
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/get_goal_user.php", wwwf);
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                rankUserRecord = int.Parse((json[0]["Rankuser"]).ToString());

                txtUsername[11].text = (Fa.faConvert(PlayerPrefs.GetString("username", "null")));
                txtTime[11].text = ((PlayerPrefs.GetInt("totalTime", 0)).ToString());
                txtNumgoal[11].text = ((PlayerPrefs.GetInt("totalRecord", 0) + PlayerPrefs.GetInt("totalTime", 0)).ToString());
                txtScore[11].text = (((PlayerPrefs.GetInt("totalRecord", 0))).ToString());
                txtRank[11].text = "." + (rankUserRecord).ToString();
                imgBall[11].sprite = sprBall[PlayerPrefs.GetInt("idBall", 1) - 1];
            }
        }
    }
    /// <summary>
    /// Fills row 10 with the entry ranked just above the player. Its rank is computed locally as
    /// rankUserRecord minus 1 rather than read from the reply; for example, rank 12 shows .11. When
    /// the reply is an empty array, the row gets a fixed placeholder name and zero scores, while
    /// its rank label and ball sprite keep their previous contents.
    /// </summary>
    IEnumerator loadtopuser()
    {
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/get_goal_top.php",wwwf);
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                txtRank[10].text = "." + (rankUserRecord - 1).ToString();
                // Server names, the placeholder texts and the local username are all passed
                // through Fa.faConvert before display.
                txtUsername[10].text = (Fa.faConvert(((json[0]["Username"]).ToString())));
                txtTime[10].text = (((json[0]["Time"])).ToString());
                txtNumgoal[10].text = (((json[0]["SumScore"])).ToString());
                txtScore[10].text = (((json[0]["Score"])).ToString());
                imgBall[10].sprite = sprBall[(Convert.ToInt32((json[0]["IdBall"]).ToString())) -1];
            }
            else
            {
                txtUsername[10].text = (Fa.faConvert("تو تکی"));
                txtTime[10].text = ("0");
                txtNumgoal[10].text = ("0");
                txtScore[10].text = ("0");
            }
        }
    }
    /// <summary>
    /// Does the same work as loadtopuser after a one-second wait, used on the first load.
    /// </summary>
    IEnumerator loadtopuserFirst()
    {
        yield return new WaitForSeconds(1f);
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/get_goal_top.php", wwwf);
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                txtRank[10].text = "." + (rankUserRecord - 1).ToString();
                txtUsername[10].text = (Fa.faConvert(((json[0]["Username"]).ToString())));
                txtTime[10].text = (((json[0]["Time"])).ToString());
                txtNumgoal[10].text = (((json[0]["SumScore"])).ToString());
                txtScore[10].text = (((json[0]["Score"])).ToString());
                imgBall[10].sprite = sprBall[(Convert.ToInt32((json[0]["IdBall"]).ToString())) - 1];
            }
            else
            {
                txtUsername[10].text = (Fa.faConvert("تو تکی"));
                txtTime[10].text = ("0");
                txtNumgoal[10].text = ("0");
                txtScore[10].text = ("0");
            }
        }
    }
    /// <summary>
    /// Fills row 12 with the entry ranked just below the player, labelled rankUserRecord plus 1;
    /// for example, rank 12 shows .13. Unlike loadtopuser, an empty reply still writes the rank
    /// label and resets the ball to sprBall[0], alongside a fixed guest name and zero scores.
    /// </summary>
    IEnumerator loadbottomuser()
    {
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/get_goal_bottom.php",wwwf);
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                txtRank[12].text = "." + (rankUserRecord + 1).ToString();
                txtUsername[12].text = (Fa.faConvert(((json[0]["Username"]).ToString())));

                txtTime[12].text = (((json[0]["Time"])).ToString());
                txtNumgoal[12].text = (((json[0]["SumScore"])).ToString());
                txtScore[12].text = (((json[0]["Score"])).ToString());
                imgBall[12].sprite = sprBall[(Convert.ToInt32((json[0]["IdBall"]).ToString())) - 1];

            }
            else
            {
                txtRank[12].text = "." + (rankUserRecord + 1).ToString();
                txtUsername[12].text = (Fa.faConvert("کاربر-مهمان"));

                txtTime[12].text = ("0");
                txtNumgoal[12].text = ("0");
                txtScore[12].text = ("0");
                imgBall[12].sprite = sprBall[0];
            }
        }
    }
    /// <summary>
    /// Does the same work as loadbottomuser after a one-second wait, used on the first load.
    /// </summary>
    IEnumerator loadbottomuserFirst()
    {
        yield return new WaitForSeconds(1f);
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/get_goal_bottom.php", wwwf);
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                txtRank[12].text = "." + (rankUserRecord + 1).ToString();
                txtUsername[12].text = (Fa.faConvert(((json[0]["Username"]).ToString())));

                txtTime[12].text = (((json[0]["Time"])).ToString());
                txtNumgoal[12].text = (((json[0]["SumScore"])).ToString());
                txtScore[12].text = (((json[0]["Score"])).ToString());
                imgBall[12].sprite = sprBall[(Convert.ToInt32((json[0]["IdBall"]).ToString())) - 1];

            }
            else
            {
                txtRank[12].text = "." + (rankUserRecord + 1).ToString();
                txtUsername[12].text = (Fa.faConvert("کاربر-مهمان"));

                txtTime[12].text = ("0");
                txtNumgoal[12].text = ("0");
                txtScore[12].text = ("0");
                imgBall[12].sprite = sprBall[0];
            }
        }
    }
    /// <summary>
    /// Opens the board ranked by rankUserRecord. It hides panelOnline and every highlight, shows
    /// the loading panel, switches on imggold[2] and hides the neighbour panels until the top-ten
    /// coroutine picks the layout. Only Loadrankintotal hides the loading panel, two seconds after
    /// its own request finishes.
    /// </summary>
    public void loadranktotal()
    {
        panelOnline.gameObject.SetActive(false);
        // This loop clears the whole imgGreen array, while the layout code clears only its first
        // ten entries.
        for(int i = 0; i < imgGreen.Length; i++)
        {
            imgGreen[i].gameObject.SetActive(false);
        }
        
        panelLoading.gameObject.SetActive(true);
        panelParentLeaderboard.gameObject.SetActive(false);
        imggold[0].gameObject.SetActive(false);
        imggold[1].gameObject.SetActive(false);
        imggold[2].gameObject.SetActive(true);
        for(int i = 0; i < 3; i++)
        {
            panelrank[i].SetActive(false);
        }
        // StartCoroutine runs each coroutine up to its first yield immediately, so all four
        // requests are issued during this call.
        StartCoroutine(Loadrankuser());
        StartCoroutine(loadtopuser());
        StartCoroutine(loadbottomuser());
        StartCoroutine(Loadrankintotal());
    }
    /// <summary>
    /// First-time variant of loadranktotal. It leaves panelOnline alone, shows the neighbour panels
    /// rather than hiding them, and runs coroutines that each wait a second before their request.
    /// </summary>
    public void loadranktotalfirst()
    {
        for (int i = 0; i < imgGreen.Length; i++)
        {
            imgGreen[i].gameObject.SetActive(false);
        }

        
        imggold[0].gameObject.SetActive(false);
        imggold[1].gameObject.SetActive(false);
        imggold[2].gameObject.SetActive(true);
        for (int i = 0; i < 3; i++)
        {
            panelrank[i].SetActive(true);
        }
        StartCoroutine(LoadrankuserFirst());
        StartCoroutine(loadtopuserFirst());
        StartCoroutine(loadbottomuserFirst());
        StartCoroutine(LoadrankintotalFirst());
        // Showing the loading panel after the StartCoroutine calls still works, because each First
        // coroutine yields on its one-second wait before touching the UI.
        panelLoading.gameObject.SetActive(true);
        panelParentLeaderboard.gameObject.SetActive(false);

    }
    /// <summary>
    /// Fills the top ten of the time board, driven by rankUserTime. It applies the same two
    /// achievement flags, the same 10-row limit and the same layout rules as Loadrankintotal.
    /// </summary>
    IEnumerator Loadtimetotal()
    {

        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/fill_ranking_time.php");
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                for (int i = 0; i < 10 && i < json.Count; i++)
                {




                    txtRank[i].text = "." + (i + 1).ToString();
                    txtUsername[i].text = (Fa.faConvert(((json[i]["Username"]).ToString())));
                    txtScore[i].text = (((json[i]["Score"])).ToString());
                    txtTime[i].text = (((json[i]["Time"])).ToString());
                    txtNumgoal[i].text = (((json[i]["SumScore"])).ToString());
                    imgBall[i].sprite = sprBall[(Convert.ToInt32((json[i]["IdBall"]).ToString())) - 1];

                }
            }
            scrollbarRank.verticalNormalizedPosition = 1;


            // The achievement thresholds here match the other main boards, so a top-five rank on
            // any of them sets achivment26.
            if (rankUserTime > 0 && rankUserTime <= 5)
            {
                PlayerPrefs.SetInt("achivment26", 1);
            }
            if (rankUserTime > 0 && rankUserTime <= 10)
            {
                PlayerPrefs.SetInt("achivment18", 1);
                panelShowUsers.offsetMin = new Vector2(24, 32);
                panelShowUsers.offsetMax = new Vector2(-46, 0);
                lineDivider.gameObject.SetActive(false);
                if (rankUserTime != 0)
                {
                    imgGreen[rankUserTime - 1].gameObject.SetActive(true);
                }
                else
                {
                    imgGreen[rankUserTime].gameObject.SetActive(true);

                }
                if (rankUserTime > 7)
                {
                    scrollbarRank.verticalNormalizedPosition = 0.5f;
                }
                for (int i = 0; i < 3; i++)
                {
                    panelrank[i].SetActive(false);
                }
            }
            else
            {
                panelShowUsers.offsetMin = new Vector2(24, 176.5f);
                panelShowUsers.offsetMax = new Vector2(-46, 0);
                lineDivider.gameObject.SetActive(true);
                for (int i = 0; i < 10; i++)
                {
                    imgGreen[i].gameObject.SetActive(false);
                }
                for (int i = 0; i < 3; i++)
                {
                    panelrank[i].SetActive(true);
                }
            }
        }
        if (_www.isDone)
        {
            yield return new WaitForSeconds(2f);
            panelLoading.gameObject.SetActive(false);
            panelParentLeaderboard.gameObject.SetActive(true);
        }
    }
  
    /// <summary>
    /// Stores the player's time-board rank in rankUserTime. Row 11 is filled from the same
    /// PlayerPrefs values as on the other main boards; only the rank label differs.
    /// </summary>
    IEnumerator Loadtimeuser()
    {
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/get_time_user.php", wwwf);
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                rankUserTime = int.Parse((json[0]["Rankuser"]).ToString());

                txtUsername[11].text = (Fa.faConvert(PlayerPrefs.GetString("username", "null")));
                txtTime[11].text = ((PlayerPrefs.GetInt("totalTime", 0)).ToString());
                txtNumgoal[11].text = ((PlayerPrefs.GetInt("totalRecord", 0) + PlayerPrefs.GetInt("totalTime", 0)).ToString());
                txtScore[11].text = (((PlayerPrefs.GetInt("totalRecord", 0))).ToString());
                txtRank[11].text = "." + (rankUserTime).ToString();
                imgBall[11].sprite = sprBall[PlayerPrefs.GetInt("idBall", 1) - 1];
            }
        }
    }
    /// <summary>
    /// Fills row 10 for the time board, labelled rankUserTime minus 1. An empty reply writes empty
    /// strings, not zeros, into the three score labels and leaves the rank label and ball
    /// unchanged.
    /// </summary>
    IEnumerator loadtimetopuser()
    {
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/get_time_top.php",wwwf);
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                txtRank[10].text = "." + (rankUserTime - 1).ToString();
                txtUsername[10].text = (Fa.faConvert(((json[0]["Username"]).ToString())));
                txtTime[10].text = (((json[0]["Time"])).ToString());
                txtNumgoal[10].text = (((json[0]["SumScore"])).ToString());
                txtScore[10].text = (((json[0]["Score"])).ToString());
                imgBall[10].sprite = sprBall[(Convert.ToInt32((json[0]["IdBall"]).ToString())) - 1];
            }
            else
            {
                txtUsername[10].text = (Fa.faConvert("تو تکی"));
                txtTime[10].text = ("");
                txtNumgoal[10].text = ("");
                txtScore[10].text = ("");
            }
        }
    }
    /// <summary>
    /// Fills row 12 for the time board, labelled rankUserTime plus 1. An empty reply shows a guest
    /// entry with fixed values and sprBall[0].
    /// </summary>
    IEnumerator loadtimebottomuser()
    {
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/get_time_bottom.php",wwwf);
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                txtRank[12].text = "." + (rankUserTime + 1).ToString();
                txtUsername[12].text = (Fa.faConvert(((json[0]["Username"]).ToString())));

                txtTime[12].text = (((json[0]["Time"])).ToString());
                txtNumgoal[12].text = (((json[0]["SumScore"])).ToString());
                txtScore[12].text = (((json[0]["Score"])).ToString());
                imgBall[12].sprite = sprBall[(Convert.ToInt32((json[0]["IdBall"]).ToString())) - 1];

            }
            else
            {
                txtRank[12].text = "." + (rankUserTime + 1).ToString();
                txtUsername[12].text = (Fa.faConvert("کاربر-مهمان"));

                txtTime[12].text = ("0");
                txtNumgoal[12].text = ("1");
                txtScore[12].text = ("0");
                imgBall[12].sprite = sprBall[0];
            }
        }
    }
    /// <summary>
    /// Opens the time board. It clears the highlights, shows the loading panel, switches on
    /// imggold[1] and hides the neighbour panels, then starts the four time coroutines together.
    /// Unlike loadranktotal, it leaves panelOnline as it is.
    /// </summary>
    public void loadtimetotal()
    {
        for (int i = 0; i < imgGreen.Length; i++)
        {
            imgGreen[i].gameObject.SetActive(false);
        }
        panelLoading.gameObject.SetActive(true);
        panelParentLeaderboard.gameObject.SetActive(false);
        imggold[0].gameObject.SetActive(false);
        imggold[1].gameObject.SetActive(true);
        imggold[2].gameObject.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            panelrank[i].SetActive(false);
        }
        StartCoroutine(Loadtimeuser());
        StartCoroutine(loadtimetopuser());
        StartCoroutine(loadtimebottomuser());
        StartCoroutine(Loadtimetotal());
    }
    /// <summary>
    /// Fills the top ten of the board ranked by rankUserGoal, with the same 10-row limit,
    /// achievement flags and layout rules as the other main boards.
    /// </summary>
    IEnumerator Loadgoaltotal()
    {

        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/fill_ranking_total.php");
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                for (int i = 0; i < 10 && i < json.Count; i++)
                {

                    txtRank[i].text = "." + (i + 1).ToString();
                    txtUsername[i].text = (Fa.faConvert(((json[i]["Username"]).ToString())));
                    txtScore[i].text = (((json[i]["Score"])).ToString());
                    txtTime[i].text = (((json[i]["Time"])).ToString());
                    txtNumgoal[i].text = (((json[i]["SumScore"])).ToString());
                    imgBall[i].sprite = sprBall[(Convert.ToInt32((json[i]["IdBall"]).ToString())) - 1];

                }
            }
            scrollbarRank.verticalNormalizedPosition = 1;


            if (rankUserGoal > 0 && rankUserGoal <= 5)
            {
                PlayerPrefs.SetInt("achivment26", 1);
            }
            if (rankUserGoal > 0 && rankUserGoal <= 10)
            {
                PlayerPrefs.SetInt("achivment18", 1);
                panelShowUsers.offsetMin = new Vector2(24, 32);
                panelShowUsers.offsetMax = new Vector2(-46, 0);
                lineDivider.gameObject.SetActive(false);
                if (rankUserGoal != 0)
                {
                    imgGreen[rankUserGoal - 1].gameObject.SetActive(true);
                }
                else
                {
                    imgGreen[rankUserGoal].gameObject.SetActive(true);

                }
                if (rankUserGoal > 7)
                {
                    scrollbarRank.verticalNormalizedPosition = 0.5f;
                }
                for (int i = 0; i < 3; i++)
                {
                    panelrank[i].SetActive(false);
                }
            }
            else
            {
                panelShowUsers.offsetMin = new Vector2(24, 176.5f);
                panelShowUsers.offsetMax = new Vector2(-46, 0);
                lineDivider.gameObject.SetActive(true);
                for (int i = 0; i < 10; i++)
                {
                    imgGreen[i].gameObject.SetActive(false);
                }
                for (int i = 0; i < 3; i++)
                {
                    panelrank[i].SetActive(true);
                }
            }
        }
        if (_www.isDone)
        {
            yield return new WaitForSeconds(2f);
            panelLoading.gameObject.SetActive(false);
            panelParentLeaderboard.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Reads the player's rank for the rankUserGoal board from the first element's Rankuser field.
    /// If that value is not numeric, int.Parse throws before row 11 is touched.
    /// </summary>
    IEnumerator Loadgoaluser()
    {
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/get_rank_user.php", wwwf);
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                rankUserGoal = int.Parse((json[0]["Rankuser"]).ToString());

                txtUsername[11].text = (Fa.faConvert(PlayerPrefs.GetString("username", "null")));
                txtTime[11].text = ((PlayerPrefs.GetInt("totalTime", 0)).ToString());
                txtNumgoal[11].text = ((PlayerPrefs.GetInt("totalRecord", 0) + PlayerPrefs.GetInt("totalTime", 0)).ToString());
                txtScore[11].text = (((PlayerPrefs.GetInt("totalRecord", 0))).ToString());
                txtRank[11].text = "." + (rankUserGoal).ToString();
                imgBall[11].sprite = sprBall[PlayerPrefs.GetInt("idBall", 1) - 1];
            }
        }
    }
    /// <summary>
    /// Fills row 10 for the rankUserGoal board, labelled rankUserGoal minus 1. An empty reply shows
    /// the placeholder name with zero scores and keeps the old rank label and ball.
    /// </summary>
    IEnumerator loadgoaltopuser()
    {
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/get_user_top.php",wwwf);
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                txtRank[10].text = "." + (rankUserGoal - 1).ToString();
                txtUsername[10].text = (Fa.faConvert(((json[0]["Username"]).ToString())));
                txtTime[10].text = (((json[0]["Time"])).ToString());
                txtNumgoal[10].text = (((json[0]["SumScore"])).ToString());
                txtScore[10].text = (((json[0]["Score"])).ToString());
                imgBall[10].sprite = sprBall[(Convert.ToInt32((json[0]["IdBall"]).ToString())) - 1];
            }
            else
            {
                txtUsername[10].text = (Fa.faConvert("تو تکی"));
                txtTime[10].text = ("0");
                txtNumgoal[10].text = ("0");
                txtScore[10].text = ("0");
            }
        }
    }
    /// <summary>
    /// Fills row 12 for the rankUserGoal board, labelled rankUserGoal plus 1. An empty reply shows
    /// the guest entry, zero scores and sprBall[0].
    /// </summary>
    IEnumerator loadgoalbottomuser()
    {
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/get_user_bottom.php",wwwf);
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                txtRank[12].text = "." + (rankUserGoal + 1).ToString();
                txtUsername[12].text = (Fa.faConvert(((json[0]["Username"]).ToString())));

                txtTime[12].text = (((json[0]["Time"])).ToString());
                txtNumgoal[12].text = (((json[0]["SumScore"])).ToString());
                txtScore[12].text = (((json[0]["Score"])).ToString());
                imgBall[12].sprite = sprBall[(Convert.ToInt32((json[0]["IdBall"]).ToString())) - 1];

            }
            else
            {
                txtRank[12].text = "." + (rankUserGoal + 1).ToString();
                txtUsername[12].text = (Fa.faConvert("کاربر-مهمان"));

                txtTime[12].text = ("0");
                txtNumgoal[12].text = ("0");
                txtScore[12].text = ("0");
                imgBall[12].sprite = sprBall[0];
            }
        }
    }
    /// <summary>
    /// Opens the board ranked by rankUserGoal, switching on imggold[0]. Apart from the tab index
    /// and the coroutines it starts, it sets the same panels as loadtimetotal.
    /// </summary>
    public void loadgoaltotal()
    {
        for (int i = 0; i < imgGreen.Length; i++)
        {
            imgGreen[i].gameObject.SetActive(false);
        }
        panelLoading.gameObject.SetActive(true);
        panelParentLeaderboard.gameObject.SetActive(false);
        imggold[0].gameObject.SetActive(true);
        imggold[1].gameObject.SetActive(false);
        imggold[2].gameObject.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            // panelrank entries are GameObjects, so the .gameObject hop here reaches the same
            // object as in the other loaders.
            panelrank[i].gameObject.SetActive(false);
        }
        StartCoroutine(Loadgoaluser());
        StartCoroutine(loadgoaltopuser());
        StartCoroutine(loadgoalbottomuser());
        StartCoroutine(Loadgoaltotal());
    }
    /// <summary>
    /// Starts the connectivity probe, the user check and the rank request together; none of them
    /// waits for another.
    /// </summary>
    public void whenEnterName()
    {
        StartCoroutine(IsConnected());
        StartCoroutine(CheckUser());
        StartCoroutine(LoadRanking());
    }

    #region Hard Ranking
    /// <summary>
    /// Challenge-board version of the top-ten fill. Rows 0–9 of the challenge arrays get the
    /// Username, Dafe, Move and Objects fields, with no ball sprite and no achievement flags.
    /// Layout follows rankUserDafe with the same 1–10 rule, applied to rectPanelRanking,
    /// lineDividerRanking, imgGreenChallenge and panelrankChallenge.
    /// </summary>
    IEnumerator LoadDafeTotal()
    {

        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/fill_ranking_dafe.php");
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                for (int i = 0; i < 10 && i < json.Count; i++)
                {



                    txtRankChallenge[i].text = "." + (i + 1).ToString();
                    txtUsernameChallenge[i].text = (Fa.faConvert(((json[i]["Username"]).ToString())));
                    txtDafe[i].text = (((json[i]["Dafe"])).ToString());
                    txtMove[i].text = (((json[i]["Move"])).ToString());
                    txtObject[i].text = (((json[i]["Objects"])).ToString());
                  
                }
            }
            // scrollRanking is reset to the top first; only ranks 8 to 10 move it to the middle
            // below.
            scrollRanking.verticalNormalizedPosition = 1;


            if (rankUserDafe > 0 && rankUserDafe <= 10)
            {
                rectPanelRanking.offsetMin = new Vector2(24, 32);
                rectPanelRanking.offsetMax = new Vector2(-46, 0);
                lineDividerRanking.gameObject.SetActive(false);
                if (rankUserDafe != 0)
                {
                    imgGreenChallenge[rankUserDafe - 1].gameObject.SetActive(true);
                }
                else
                {
                    imgGreenChallenge[rankUserDafe].gameObject.SetActive(true);

                }
                if (rankUserDafe > 7)
                {
                    scrollRanking.verticalNormalizedPosition = 0.5f;
                }
                for (int i = 0; i < 3; i++)
                {
                    panelrankChallenge[i].SetActive(false);
                }
            }
            else
            {
                rectPanelRanking.offsetMin = new Vector2(24, 176.5f);
                rectPanelRanking.offsetMax = new Vector2(-46, 0);
                lineDividerRanking.gameObject.SetActive(true);
                for (int i = 0; i < 10; i++)
                {
                    imgGreenChallenge[i].gameObject.SetActive(false);
                }
                for (int i = 0; i < 3; i++)
                {
                    panelrankChallenge[i].SetActive(true);
                }
            }
        }
        // The challenge loading panel is swapped for the challenge board two seconds after this
        // request finishes, whether or not it failed.
        if (_www.isDone)
        {
            yield return new WaitForSeconds(2f);
            panelLoadingChallenge.gameObject.SetActive(false);
            panelParentRankingChallegne.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Fills row 11 of the challenge board. The rank comes from the server's Rankuser field, while
    /// the Dafe, Move and Objects labels come from the PlayerPrefs keys scoreDafe, scoreMove and
    /// scoreObject. These are the same values InsertUser and UpdateUser upload.
    /// </summary>
    IEnumerator LoadDafeUser()
    {
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/get_dafe_user.php", wwwf);
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                rankUserDafe = int.Parse((json[0]["Rankuser"]).ToString());

                txtUsernameChallenge[11].text = (Fa.faConvert(PlayerPrefs.GetString("username", "null")));
                txtDafe[11].text = ((PlayerPrefs.GetInt("scoreDafe", 0)).ToString());
                txtMove[11].text = ((PlayerPrefs.GetInt("scoreMove", 0)).ToString());
                txtObject[11].text = ((PlayerPrefs.GetInt("scoreObject", 0)).ToString());
                txtRankChallenge[11].text = "." + (rankUserDafe).ToString();
            }
        }
    }

    /// <summary>
    /// Fills row 10 of the challenge board, labelled rankUserDafe minus 1. An empty reply sets the
    /// placeholder name, blanks the three score labels with empty strings and leaves the rank label
    /// as it was.
    /// </summary>
    IEnumerator LoadDafeTopUser()
    {
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/get_dafe_top.php", wwwf);
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                txtRankChallenge[10].text = "." + (rankUserDafe - 1).ToString();
                txtUsernameChallenge[10].text = (Fa.faConvert(((json[0]["Username"]).ToString())));
                txtDafe[10].text = (((json[0]["Dafe"])).ToString());
                txtMove[10].text = (((json[0]["Move"])).ToString());
                txtObject[10].text = (((json[0]["Objects"])).ToString());
            }
            else
            {
                txtUsernameChallenge[10].text = (Fa.faConvert("تو تکی"));
                txtDafe[10].text = ("");
                txtMove[10].text = ("");
                txtObject[10].text = ("");
            }
        }
    }

    /// <summary>
    /// Fills row 12 of the challenge board, labelled rankUserDafe plus 1. An empty reply still
    /// writes that label, together with the guest name and zeros.
    /// </summary>
    IEnumerator LoadDafeBottomUser()
    {
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/get_dafe_bottom.php", wwwf);
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                txtRankChallenge[12].text = "." + (rankUserDafe + 1).ToString();
                txtUsernameChallenge[12].text = (Fa.faConvert(((json[0]["Username"]).ToString())));

                txtDafe[12].text = (((json[0]["Dafe"])).ToString());
                txtMove[12].text = (((json[0]["Move"])).ToString());
                txtObject[12].text = (((json[0]["Objects"])).ToString());


            }
            else
            {
                txtRankChallenge[12].text = "." + (rankUserDafe + 1).ToString();
                txtUsernameChallenge[12].text = (Fa.faConvert("کاربر-مهمان"));

                txtDafe[12].text = ("0");
                txtMove[12].text = ("0");
                txtObject[12].text = ("0");
            }
        }
    }

    /// <summary>
    /// Opens the challenge board ranked by rankUserDafe and switches on imggoldChallenge[0]. It
    /// clears every challenge highlight, shows the challenge loading panel and hides the neighbour
    /// panels until LoadDafeTotal picks the layout.
    /// </summary>
    public void LoadDafeRanking()
    {
        for (int i = 0; i < imgGreenChallenge.Length; i++)
        {
            imgGreenChallenge[i].gameObject.SetActive(false);
        }
        panelLoadingChallenge.gameObject.SetActive(true);
        panelParentRankingChallegne.gameObject.SetActive(false);
        imggoldChallenge[0].gameObject.SetActive(true);
        imggoldChallenge[1].gameObject.SetActive(false);
        imggoldChallenge[2].gameObject.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            panelrankChallenge[i].gameObject.SetActive(false);
        }
        // All four requests are issued during this call; only LoadDafeTotal hides the challenge
        // loading panel.
        StartCoroutine(LoadDafeUser());
        StartCoroutine(LoadDafeTopUser());
        StartCoroutine(LoadDafeBottomUser());
        StartCoroutine(LoadDafeTotal());
    }
    /// <summary>
    /// Fills the challenge top ten from the rows returned for this board, with layout driven by
    /// rankUserMove. The Dafe, Move and Objects columns are filled the same way as in
    /// LoadDafeTotal.
    /// </summary>
    IEnumerator LoadMoveTotal()
    {

        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/fill_ranking_move.php");
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                for (int i = 0; i < 10 && i < json.Count; i++)
                {



                    txtRankChallenge[i].text = "." + (i + 1).ToString();
                    txtUsernameChallenge[i].text = (Fa.faConvert(((json[i]["Username"]).ToString())));
                    txtDafe[i].text = (((json[i]["Dafe"])).ToString());
                    txtMove[i].text = (((json[i]["Move"])).ToString());
                    txtObject[i].text = (((json[i]["Objects"])).ToString());


                }
            }
            scrollRanking.verticalNormalizedPosition = 1;


            // A rank of 0, meaning no reply has arrived yet, falls outside 1–10 and shows the
            // neighbour panels.
            if (rankUserMove > 0 && rankUserMove <= 10)
            {
                rectPanelRanking.offsetMin = new Vector2(24, 32);
                rectPanelRanking.offsetMax = new Vector2(-46, 0);
                lineDividerRanking.gameObject.SetActive(false);
                if (rankUserMove != 0)
                {
                    imgGreenChallenge[rankUserMove - 1].gameObject.SetActive(true);
                }
                else
                {
                    imgGreenChallenge[rankUserMove].gameObject.SetActive(true);

                }
                if (rankUserMove > 7)
                {
                    scrollRanking.verticalNormalizedPosition = 0.5f;
                }
                for (int i = 0; i < 3; i++)
                {
                    panelrankChallenge[i].SetActive(false);
                }
            }
            else
            {
                rectPanelRanking.offsetMin = new Vector2(24, 176.5f);
                rectPanelRanking.offsetMax = new Vector2(-46, 0);
                lineDividerRanking.gameObject.SetActive(true);
                for (int i = 0; i < 10; i++)
                {
                    imgGreenChallenge[i].gameObject.SetActive(false);
                }
                for (int i = 0; i < 3; i++)
                {
                    panelrankChallenge[i].SetActive(true);
                }
            }
        }
        if (_www.isDone)
        {
            yield return new WaitForSeconds(2f);
            panelLoadingChallenge.gameObject.SetActive(false);
            panelParentRankingChallegne.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Stores the player's rank in rankUserMove and fills row 11 from the same three local scores
    /// as LoadDafeUser.
    /// </summary>
    IEnumerator LoadMoveUser()
    {
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/get_move_user.php", wwwf);
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                rankUserMove = int.Parse((json[0]["Rankuser"]).ToString());

                txtUsernameChallenge[11].text = (Fa.faConvert(PlayerPrefs.GetString("username", "null")));
                txtDafe[11].text = ((PlayerPrefs.GetInt("scoreDafe", 0)).ToString());
                txtMove[11].text = ((PlayerPrefs.GetInt("scoreMove", 0)).ToString());
                txtObject[11].text = ((PlayerPrefs.GetInt("scoreObject", 0)).ToString());
                txtRankChallenge[11].text = "." + (rankUserMove).ToString();
            }
        }
    }
    /// <summary>
    /// Fills row 10 for this board, labelled rankUserMove minus 1, with blank score labels when the
    /// reply is empty.
    /// </summary>
    IEnumerator LoadMoveTopUser()
    {
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/get_move_top.php", wwwf);
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);

            if (json.Count > 0)
            {
                txtRankChallenge[10].text = "." + (rankUserMove - 1).ToString();
                txtUsernameChallenge[10].text = (Fa.faConvert(((json[0]["Username"]).ToString())));
                txtDafe[10].text = (((json[0]["Dafe"])).ToString());
                txtMove[10].text = (((json[0]["Move"])).ToString());
                txtObject[10].text = (((json[0]["Objects"])).ToString());
            }
            else
            {
                txtUsernameChallenge[10].text = (Fa.faConvert("تو تکی"));
                txtDafe[10].text = ("");
                txtMove[10].text = ("");
                txtObject[10].text = ("");
            }
        }
    }
    /// <summary>
    /// Fills row 12 for this board, labelled rankUserMove plus 1. On an empty reply it shows the
    /// guest entry with zeros.
    /// </summary>
    IEnumerator LoadMoveBottomUser()
    {
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/get_move_bottom.php", wwwf);
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                txtRankChallenge[12].text = "." + (rankUserMove + 1).ToString();
                txtUsernameChallenge[12].text = (Fa.faConvert(((json[0]["Username"]).ToString())));

                txtDafe[12].text = (((json[0]["Dafe"])).ToString());
                txtMove[12].text = (((json[0]["Move"])).ToString());
                txtObject[12].text = (((json[0]["Objects"])).ToString());


            }
            else
            {
                txtRankChallenge[12].text = "." + (rankUserMove + 1).ToString();
                txtUsernameChallenge[12].text = (Fa.faConvert("کاربر-مهمان"));

                txtDafe[12].text = ("0");
                txtMove[12].text = ("0");
                txtObject[12].text = ("0");
            }
        }
    }
    /// <summary>
    /// Opens the challenge board ranked by rankUserMove and switches on imggoldChallenge[1]. Apart
    /// from the tab index and the coroutines it starts, it sets the same panels as LoadDafeRanking.
    /// </summary>
    public void LoadMoveRanking()
    {
        for (int i = 0; i < imgGreenChallenge.Length; i++)
        {
            imgGreenChallenge[i].gameObject.SetActive(false);
        }
        panelLoadingChallenge.gameObject.SetActive(true);
        panelParentRankingChallegne.gameObject.SetActive(false);
        imggoldChallenge[0].gameObject.SetActive(false);
        imggoldChallenge[1].gameObject.SetActive(true);
        imggoldChallenge[2].gameObject.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            panelrankChallenge[i].gameObject.SetActive(false);
        }
        StartCoroutine(LoadMoveUser());
        StartCoroutine(LoadMoveTopUser());
        StartCoroutine(LoadMoveBottomUser());
        StartCoroutine(LoadMoveTotal());
    }

    /// <summary>
    /// Fills the challenge top ten for the board ranked by rankUserObject. It shares the challenge
    /// arrays with the other two challenge boards, so whichever board loaded last owns the rows.
    /// </summary>
    IEnumerator LoadObjectTotal()
    {

        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/fill_ranking_object.php");
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                for (int i = 0; i < 10 && i < json.Count; i++)
                {



                    txtRankChallenge[i].text = "." + (i + 1).ToString();
                    txtUsernameChallenge[i].text = (Fa.faConvert(((json[i]["Username"]).ToString())));
                    txtDafe[i].text = (((json[i]["Dafe"])).ToString());
                    txtMove[i].text = (((json[i]["Move"])).ToString());
                    txtObject[i].text = (((json[i]["Objects"])).ToString());


                }
            }
            scrollRanking.verticalNormalizedPosition = 1;


            // A rank from 1 to 10 highlights imgGreenChallenge at rank minus 1; for example, rank
            // 3 lights index 2.
            if (rankUserObject > 0 && rankUserObject <= 10)
            {
                rectPanelRanking.offsetMin = new Vector2(24, 32);
                rectPanelRanking.offsetMax = new Vector2(-46, 0);
                lineDividerRanking.gameObject.SetActive(false);
                if (rankUserObject != 0)
                {
                    imgGreenChallenge[rankUserObject - 1].gameObject.SetActive(true);
                }
                else
                {
                    imgGreenChallenge[rankUserObject].gameObject.SetActive(true);

                }
                if (rankUserObject > 7)
                {
                    scrollRanking.verticalNormalizedPosition = 0.5f;
                }
                for (int i = 0; i < 3; i++)
                {
                    panelrankChallenge[i].SetActive(false);
                }
            }
            else
            {
                rectPanelRanking.offsetMin = new Vector2(24, 176.5f);
                rectPanelRanking.offsetMax = new Vector2(-46, 0);
                lineDividerRanking.gameObject.SetActive(true);
                for (int i = 0; i < 10; i++)
                {
                    imgGreenChallenge[i].gameObject.SetActive(false);
                }
                for (int i = 0; i < 3; i++)
                {
                    panelrankChallenge[i].SetActive(true);
                }
            }
        }
        if (_www.isDone)
        {
            yield return new WaitForSeconds(2f);
            panelLoadingChallenge.gameObject.SetActive(false);
            panelParentRankingChallegne.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Stores the player's rank in rankUserObject. Row 11 shows local PlayerPrefs scores, not
    /// server values.
    /// </summary>
    IEnumerator LoadObjectUser()
    {
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/get_object_user.php", wwwf);
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                rankUserObject = int.Parse((json[0]["Rankuser"]).ToString());

                txtUsernameChallenge[11].text = (Fa.faConvert(PlayerPrefs.GetString("username", "null")));
                txtDafe[11].text = ((PlayerPrefs.GetInt("scoreDafe", 0)).ToString());
                txtMove[11].text = ((PlayerPrefs.GetInt("scoreMove", 0)).ToString());
                txtObject[11].text = ((PlayerPrefs.GetInt("scoreObject", 0)).ToString());
                txtRankChallenge[11].text = "." + (rankUserObject).ToString();
            }
        }
    }
    /// <summary>
    /// Fills row 10, labelled rankUserObject minus 1. An empty reply keeps the old rank label and
    /// blanks the scores.
    /// </summary>
    IEnumerator LoadObjectTopUser()
    {
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/get_object_top.php", wwwf);
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);

            if (json.Count > 0)
            {
                txtRankChallenge[10].text = "." + (rankUserObject - 1).ToString();
                txtUsernameChallenge[10].text = (Fa.faConvert(((json[0]["Username"]).ToString())));
                txtDafe[10].text = (((json[0]["Dafe"])).ToString());
                txtMove[10].text = (((json[0]["Move"])).ToString());
                txtObject[10].text = (((json[0]["Objects"])).ToString());
            }
            else
            {
                txtUsernameChallenge[10].text = (Fa.faConvert("تو تکی"));
                txtDafe[10].text = ("");
                txtMove[10].text = ("");
                txtObject[10].text = ("");
            }
        }
    }
    /// <summary>
    /// Fills row 12, labelled rankUserObject plus 1. On an empty reply it shows the guest entry
    /// with zero scores.
    /// </summary>
    IEnumerator LoadObjectBottomUser()
    {
        WWWForm wwwf = new WWWForm();
        wwwf.AddField("id", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGame/RankingFile/get_object_bottom.php", wwwf);
        yield return _www;
        if (_www.error == null)
        {
            JsonData json = JsonMapper.ToObject(_www.text);
            if (json.Count > 0)
            {
                txtRankChallenge[12].text = "." + (rankUserObject + 1).ToString();
                txtUsernameChallenge[12].text = (Fa.faConvert(((json[0]["Username"]).ToString())));

                txtDafe[12].text = (((json[0]["Dafe"])).ToString());
                txtMove[12].text = (((json[0]["Move"])).ToString());
                txtObject[12].text = (((json[0]["Objects"])).ToString());
               

            }
            else
            {
                txtRankChallenge[12].text = "." + (rankUserObject + 1).ToString();
                txtUsernameChallenge[12].text = (Fa.faConvert("کاربر-مهمان"));

                txtDafe[12].text = ("0");
                txtMove[12].text = ("0");
                txtObject[12].text = ("0");
                
            }
        }
    }
    /// <summary>
    /// Opens the challenge board ranked by rankUserObject and switches on imggoldChallenge[2], then
    /// starts its four coroutines together.
    /// </summary>
    public void LoadObjectRanking()
    {
        for (int i = 0; i < imgGreenChallenge.Length; i++)
        {
            imgGreenChallenge[i].gameObject.SetActive(false);
        }
        panelLoadingChallenge.gameObject.SetActive(true);
        panelParentRankingChallegne.gameObject.SetActive(false);
        imggoldChallenge[0].gameObject.SetActive(false);
        imggoldChallenge[1].gameObject.SetActive(false);
        imggoldChallenge[2].gameObject.SetActive(true);
        for (int i = 0; i < 3; i++)
        {
            panelrankChallenge[i].gameObject.SetActive(false);
        }
        StartCoroutine(LoadObjectUser());
        StartCoroutine(LoadObjectTopUser());
        StartCoroutine(LoadObjectBottomUser());
        StartCoroutine(LoadObjectTotal());
    }

    #endregion
}
