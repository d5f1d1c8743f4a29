/*
 * Freezes scaled time and shows the pause menu on each frame Escape is held down, or when
 * PauseMenu is called directly.
 */
using UnityEngine;
using UnityEngine.UI;

    public class ActiveBtn : MonoBehaviour
    {
        public GameObject pauseMenu;

        private void Update()
        {

            if (Input.GetKey(KeyCode.Escape))
            {
                PauseMenu();
            }

        }

        public void PauseMenu()
        {
            Time.timeScale = 0;
            pauseMenu.gameObject.SetActive(true);
        }

	
    }
