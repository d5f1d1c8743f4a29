/*
 * Builds a table of 35 achievements keyed by id when the object starts, restoring each one's
 * unlocked state from PlayerPrefs, and unlocks them on request. EarnAchivment marks an entry and
 * saves the flag under the same questGet key that Start reads back. It then spawns the
 * visualAchivment prefab under EarnCanvas showing the title, plays one of two score clips, and
 * destroys the popup five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;


public class AchivmenPlay : MonoBehaviour
{

    public GameObject visualAchivment;
    

    public AudioSource audioSource;
    /// <summary>
    /// Indexed only with 0 or 1 in EarnAchivment, so it must hold at least two clips.
    /// </summary>
    public AudioClip[] audioClipScore;

 
        /// <summary>
        /// Maps id to entry and is filled in Start, so EarnAchivment calls made before Start find
        /// no entries and do nothing.
        /// </summary>
        public Dictionary<int, Achivment> achivments = new Dictionary<int, Achivment>();

        private void Start()
        {

            // Id 0 gets a fixed locked state instead of a saved one, so it starts locked every
            // session. Ids 1 to 34 read their state from questGet plus the id, with 0 when nothing
            // was saved.
            CreateAchivment("در یک دور 3 پرتاب عالی داشته باش", 30, 0, 30);
            CreateAchivment("در یک دور 3 پرتاب عالی داشته باش", 30, PlayerPrefs.GetInt("questGet1", 0), 1);
            CreateAchivment("کلا 20 توپ را گل کن", 40, PlayerPrefs.GetInt("questGet2", 0), 2);
            CreateAchivment("با 5 توپ مختلف پرتاب کن", 50, PlayerPrefs.GetInt("questGet3", 0), 3);
            CreateAchivment("در یک دور 5 پرتاب پشت سرهم گل کن", 50, PlayerPrefs.GetInt("questGet4", 0), 4);
            CreateAchivment("کمتر از 20 ثانیه 8 توپ را گل کن", 60, PlayerPrefs.GetInt("questGet5", 0), 5);
            CreateAchivment("در یک دور 8 پرتاب پشت سرهم را گل کن", 70, PlayerPrefs.GetInt("questGet6", 0), 6);
            CreateAchivment("در 30 ثانیه 3 پرتاب عالی داشته باش", 80, PlayerPrefs.GetInt("questGet7", 0), 7);
            CreateAchivment("قبل از رسیدن به دور پنجم دقت شوت 80% داشته باش", 80, PlayerPrefs.GetInt("questGet8", 0), 8);
            CreateAchivment("کلا 10 پرتاب عالی داشته باش", 90, PlayerPrefs.GetInt("questGet9", 0), 9);
            CreateAchivment("قبل از رسیدن به دور پنجم 40000 امتیاز داشته باش", 100, PlayerPrefs.GetInt("questGet10", 0), 10);
            CreateAchivment("کلا 100 توپ را گل کن", 100, PlayerPrefs.GetInt("questGet11", 0), 11);
            CreateAchivment("کمتر از 40 ثانیه 15 توپ را گل کن", 110, PlayerPrefs.GetInt("questGet12", 0), 12);
            CreateAchivment("بیش از 10 دور در حالت زمان دار بازی کن", 120, PlayerPrefs.GetInt("questGet13", 0), 13);
            CreateAchivment("در یک دور هیچ توپی را ازدست نده", 120, PlayerPrefs.GetInt("questGet14", 0), 14);
            CreateAchivment("کمتر از 1 دقیقه به دور سوم برس", 130, PlayerPrefs.GetInt("questGet15", 0), 15);
            CreateAchivment("15 پرتاب پشت سرهم رو گل کن", 140, PlayerPrefs.GetInt("questGet16", 0), 16);
            CreateAchivment("بیش از 10 دور دقت شوت بالای 90% داشته باش", 150, PlayerPrefs.GetInt("questGet17", 0), 17);
            CreateAchivment("توی رتبه بندی به 10 نفر اول برس", 150, PlayerPrefs.GetInt("questGet18", 0), 18);
            CreateAchivment("تا دور پنجم هیچ توپی رو از دست نده", 150, PlayerPrefs.GetInt("questGet19", 0), 19);
            CreateAchivment("رکورد بالاتر از 100000 امتیاز بزن", 150, PlayerPrefs.GetInt("questGet20", 0), 20);
            CreateAchivment("کمتر از 5 دقیقه به دور دهم برس", 150, PlayerPrefs.GetInt("questGet21", 0), 21);
            CreateAchivment("20 پرتاب پشت سر هم را گل کن", 180, PlayerPrefs.GetInt("questGet22", 0), 22);
            CreateAchivment("تا دور هشتم هیچ توپی رو از دست نده", 180, PlayerPrefs.GetInt("questGet23", 0), 23);
            CreateAchivment("15 دور رو پشت سر بزار", 200, PlayerPrefs.GetInt("questGet24", 0), 24);
            CreateAchivment("بیش از ده بار از قدرت های کمکی استفاده کن", 200, PlayerPrefs.GetInt("questGet25", 0), 25);
            CreateAchivment("توی رتبه بندی به 5  نفر اول برس", 200, PlayerPrefs.GetInt("questGet26", 0), 26);
            CreateAchivment("رکورد بالاتر از 200000 امتیاز بزن", 200, PlayerPrefs.GetInt("questGet27", 0), 27);
            CreateAchivment("20 دور رو پشت سر بزار", 300, PlayerPrefs.GetInt("questGet28", 0), 28);
            CreateAchivment("رکورد بالاتر از 500000 امتیاز بزن", 500, PlayerPrefs.GetInt("questGet29", 0), 29);
            CreateAchivment("کلا 1000 پرتاب را گل کن", 1000, PlayerPrefs.GetInt("questGet30", 0), 30);
            CreateAchivment("کلا 50 پرتاب عالی داشته باش", 500, PlayerPrefs.GetInt("questGet31", 0), 31);
            CreateAchivment("کلا 100 بار از قدرت های کمکی استفاده کن", 800, PlayerPrefs.GetInt("questGet32", 0), 32);
            CreateAchivment("60 پرتاب موفق پشت سرهم داشته باش", 800, PlayerPrefs.GetInt("questGet33", 0), 33);
            CreateAchivment("تا دور دهم دقت شوت 90 درصد داشته باش", 1000, PlayerPrefs.GetInt("questGet34", 0), 34);


        }

        /// <summary>
        /// The third argument becomes the entry's unlocked state, not a coin amount, because the
        /// constructor order is id, name, unlocked, coin. A repeated id keeps the first entry and
        /// discards the new one.
        /// </summary>
        public void CreateAchivment(string title, int coin, int getcoin, int id)
        {
            Achivment a = new Achivment(id, title, getcoin, coin, null);

            if (achivments.ContainsKey(id))
                return;

            achivments.Add(id, a);
        }

        public void EarnAchivment(int id)
        {
            // Unknown ids are ignored, and so are entries whose state is already nonzero (1 when
            // earned, 2 after coins are taken). An achievement therefore pops up at most once for
            // a given saved state.
            if (achivments.ContainsKey(id) && achivments[id].Unlocked == 0)
            {
                achivments[id].Unlocked = 1;
                // Writes the same key that Start reads, so the unlock survives a restart.
                PlayerPrefs.SetInt("questGet" + id, 1);
                PlayerPrefs.Save();
                
           

                GameObject achivment = Instantiate(visualAchivment);
                ShowAchivmentInfo(achivment, id);

                // Range with int arguments excludes the upper bound, giving 0 to 9999999; taking
                // that modulo 2 picks clip 0 or 1.
                int scoreIndex = UnityEngine.Random.Range(0, 10000000) % 2;
                audioSource.clip = audioClipScore[scoreIndex];
                audioSource.Play();

                // Each earned achievement gets its own coroutine, so several popups can be on
                // screen at once and each is removed on its own timer.
                StartCoroutine(HideAchivment(achivment));
           }
        }

        public void ShowAchivmentInfo(GameObject achivment, int id)
        {
            // Needs an active object named EarnCanvas in the scene. Reparenting keeps the world
            // transform by default, which can alter the local scale, so the scale is reset to 1
            // afterwards.
            achivment.transform.SetParent(GameObject.Find("EarnCanvas").transform);
            achivment.transform.localScale = new Vector3(1f, 1f, 1f);
            // The prefab's first child must carry a Text component.
            achivment.transform.GetChild(0).GetComponent<Text>().text = Fa.faConvert(achivments[id].Name + "");
        }

        public IEnumerator HideAchivment(GameObject achivment)
        {
         
           
            // WaitForSeconds counts scaled time, so while the pause menu holds Time.timeScale at 0
            // the popup stays on screen.
            yield return new WaitForSeconds(5);
            Destroy(achivment);
        }

    }
