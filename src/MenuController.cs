using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    [SerializeField]
    private PlayerSelectMenu selectMenu;
    [SerializeField]
    private EnemySpawner enemySpawner;

    [SerializeField]
    private GameObject scrollImage; //Image used to put a blur over the background while menus are open.
    [SerializeField]
    private GameObject gamePanel; // Manages the current panel.
    private bool isPaused;

    [SerializeField]
    private GameObject[] menuPanels; // An array of different menus to select from, change with the current menu number.
    Scene currentScene;

    // Audio Control:
    [Header("")]
    [SerializeField]
    private AudioMixer ambientMixer; // Referance to the audio mixer, used to change volume. 
    [SerializeField]
    private Slider ambVolumeSlider; // Referance to the ambient mixer slider, to get the value added by player.

    [SerializeField]
    private AudioMixer sfxMixer; // Referance to the audio mixer, used to change volume. 
    [SerializeField]
    private Slider sfxVolumeSlider; // Referance to the sfx sfxMixer slider, to get the value added by player.

    [SerializeField]
    private AudioMixer musicMixer; // Referance to the audio mixer, used to change volume. 
    [SerializeField]
    private Slider musicVolumeSlider; // Referance to the sfx sfxMixer slider, to get the value added by player.

    private void Awake() 
    {
        // The scene is read once at Awake, and a scene load creates a new controller.
        currentScene = SceneManager.GetActiveScene();

        // Scroll image starts as true because the starting scene is the menu screen, and is turned off during the rest of the scenes. 
        scrollImage.SetActive(true);
    }

    private void Start()
    {
        // The saved value goes to the slider first, then the mixer, so both start out matching.
        ambVolumeSlider.value = DataSaving.controller.gameData.ambientVolume;
        ambientMixer.SetFloat("AmbientVolume", ambVolumeSlider.value);

        sfxVolumeSlider.value = DataSaving.controller.gameData.sfxVolume;
        sfxMixer.SetFloat("SFxVolume", sfxVolumeSlider.value);    

        musicVolumeSlider.value = DataSaving.controller.gameData.musicVolume;
        musicMixer.SetFloat("MusicVolume", musicVolumeSlider.value);    
    }

    private void Update()
    {
        // Pausing is allowed only in GameScene.
        if(Input.GetKeyDown(KeyCode.Escape) && currentScene.name == "GameScene")
        {
            PauseGame();
        }

        // Both keys must go down in the same frame. This moves every unobtained ID to obtained and
        // saves.
        if(Input.GetKeyDown (KeyCode.Alpha7) && Input.GetKeyDown (KeyCode.Alpha8))
        {
            foreach(int num in DataSaving.controller.gameData.playerTypeUnobtainedID)
            {
                DataSaving.controller.gameData.playerTypeObtainedID.Add(num);
            }

            // The list is cleared after the loop because changing a list during foreach throws.
            DataSaving.controller.gameData.playerTypeUnobtainedID.Clear();
            DataSaving.controller.SaveData();
        }
    }

    
    public void ChangePanel(int num)
    {
        // Disables every menu before opening the selected (num) panel. Each panel has its own script to manage their properties.

        foreach(GameObject panels in menuPanels)
        {
            panels.SetActive(false);
        }

        // num must be a valid index into menuPanels.
        menuPanels[num].SetActive(true);
    }
    
    public void SaveInformation()
    {
        DataSaving.controller.SaveData();
    }

    public void PauseGame()
    {
        // The flag flips only when player select is closed, so it follows what the screen shows.
        if(selectMenu.selectingPlayer == false)
        {
            isPaused = !isPaused;

            // Pauses the game, pops up the menu panel and changes the music.
            if(isPaused == true)
            {
                Cursor.visible = true;
                AudioManager.controller.ChangeMusic(0);
                scrollImage.SetActive(true);
                gamePanel.SetActive(false);
                menuPanels[0].SetActive(true);
                // timeScale 0 stops deltaTime movement and scaled WaitForSeconds coroutines until
                // resume.
                Time.timeScale = 0;
            }

            // Removes the blur to the background, closes and opens required panels. 
            else
            {
                Cursor.visible = false;
                if(enemySpawner.bossSpawned == true)
                {
                    // Music index 2 is the boss track, matching RandomBoss in EnemySpawner.
                    AudioManager.controller.ChangeMusic(2);
                }
                else
                {
                    AudioManager.controller.ChangeMusic(1);
                }
                scrollImage.SetActive(false);
                
                foreach(GameObject panels in menuPanels)
                {
                    panels.SetActive(false);
                }
                gamePanel.SetActive(true);
                Time.timeScale = 1;
            }
        }

        
    }

    public void ChangeScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// This only changes the in-memory data. SaveInformation writes it out.
    /// </summary>
    public void ChangeAmbientVolume()
    {
        ambientMixer.SetFloat ("AmbientVolume", ambVolumeSlider.value);
        DataSaving.controller.gameData.ambientVolume = ambVolumeSlider.value;
    }

    public void ChangeSfxVolume()
    {
        sfxMixer.SetFloat("SFxVolume", sfxVolumeSlider.value);
        DataSaving.controller.gameData.sfxVolume = sfxVolumeSlider.value;
    }

    public void ChangeMusicVolume()
    {
        musicMixer.SetFloat("MusicVolume", musicVolumeSlider.value);
        DataSaving.controller.gameData.musicVolume = musicVolumeSlider.value;
    }

    public void ExitGame()
    {
        Application.Quit(); // Exits the game.
    }


}
