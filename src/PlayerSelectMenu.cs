/*
 * Runs the ship-select screen, which pauses the game and unlocks only the types listed in the save
 * data. The row of type buttons scrolls 140 units per step, and choosing a type activates that
 * ship and resumes play. Array slot i stands for type ID i + 1, so the buttons, images, lights and
 * colours each need at least six entries. selectPosition and position together track the row's
 * offset and must change in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSelectMenu : MonoBehaviour
{
    [SerializeField] private GameObject scrollImage;
    [SerializeField] private GameObject gamePanel;
    [SerializeField] private GameObject playerSelectPanel;
    [SerializeField] private GameObject[] playerArray;
    private readonly int[] playerTypeID = { 1, 2, 3, 4, 5, 6 }; 

    [SerializeField] private RectTransform playerTypeButtonsHolder;

    [Header("Player Select Type Images")]
    [SerializeField] private Sprite unknownType;
    [SerializeField] private Image[] playerTypeImages;
    [SerializeField] private Image playerGlow;
    [SerializeField] private Image[] fakeLights;
    [SerializeField] private Color[] colourArray;

    private Vector3 position;
    private int selectPosition = 0;
    [SerializeField] private Button[] selectPlayerTypeButtonsArray;

    [Header("Player Select Type Arrow Buttons")]
    [SerializeField] private Image playerIconHolder;
    [SerializeField] private Sprite[] playerIconsArray;
    [SerializeField] private Color selectColor;
    [SerializeField] private Image nextLight;
    [SerializeField] private Image previousLight;

    private int[] savedPlayerID;
    public bool selectingPlayer;

    // -------------------------------------------------

    private void Awake()
    {
        // The starting anchored position is the base that every later scroll adds to or subtracts
        // from.
        position = playerTypeButtonsHolder.anchoredPosition;
        scrollImage.SetActive(true);
        playerSelectPanel.SetActive(true);
        // Time stays frozen until SelectType sets the scale back to 1.
        Time.timeScale = 0;
        GetAchievedPlayerTypes();

        // GetAchievedPlayerTypes has to run first because it fills savedPlayerID; the glow takes
        // the first colour only when the first saved ID is 1.
        if (savedPlayerID[0] == 1)
        {
            playerGlow.color = colourArray[0];
        }
        selectingPlayer = true;
    }

    public void GetAchievedPlayerTypes()
    {
        // Each type ID is searched for in the saved list, so saved IDs {1, 3} unlock buttons 0 and
        // 2 and make those colours opaque. An unmatched slot gets the unknown sprite, a clear
        // light and a fully transparent colour, so the glow vanishes when that slot is selected.
        // The unmatched test reads the button's current interactable state, so it depends on
        // locked buttons starting non-interactable.
        savedPlayerID = DataSaving.controller.gameData.playerTypeObtainedID.ToArray();
        for (int i = 0; i < playerTypeID.Length; i++)
        {
            for (int j = 0; j < savedPlayerID.Length; j++)
            {
                // Check if the playerType ID = Saved Player ID
                if (playerTypeID[i] == savedPlayerID[j])
                {
                    selectPlayerTypeButtonsArray[i].interactable = true;
                    colourArray[i].a = 1;
                    break;
                }
            }

            // if the player type didnt match any saved player ID, this will run
            if (selectPlayerTypeButtonsArray[i].interactable == false)
            {
                playerTypeImages[i].sprite = unknownType;
                colourArray[i].a = 0;
                fakeLights[i].color = Color.clear;
            }
        }
    }

    public void SelectType(int type)
    {
        Cursor.visible = false;
        // type is used as an index into the ship and icon arrays, not as a type ID.
        playerArray[type].SetActive(true);
        playerIconHolder.sprite = playerIconsArray[type];
        selectingPlayer = false;
        scrollImage.SetActive(false);
        gamePanel.SetActive(true);
        Time.timeScale = 1;
        playerSelectPanel.SetActive(false);
        AudioManager.controller.ChangeMusic(1);
    }

    public void NextPlayer()
    {
        // Stepping stops at the last slot; each step moves the row 140 units left, so going from
        // slot 0 to 1 sets x to its start minus 140.
        if (selectPosition < playerTypeID.Length - 1)
        {
            selectPosition += 1;
            position.x -= 140;
            playerTypeButtonsHolder.anchoredPosition = position;
            playerGlow.color = colourArray[selectPosition];
        }
        CheckPlayerSelectPosition();
    }

    public void PreviousPlayer()
    {
        if (selectPosition > 0)
        {
            selectPosition -= 1;
            position.x += 140;
            playerTypeButtonsHolder.anchoredPosition = position;
            playerGlow.color = colourArray[selectPosition];
        }
        CheckPlayerSelectPosition();
    }

    public void SelectPlayerButton(int pos)
    {
        // Jumps straight to a slot by shifting the row by the index difference. From 1 to 4 the x
        // offset drops by 3 * 140 = 420, the same as three Next steps.
        position.x -= (pos - selectPosition) * 140;
        selectPosition = pos;
        playerTypeButtonsHolder.anchoredPosition = position;
        playerGlow.color = colourArray[selectPosition];

        CheckPlayerSelectPosition();
    }

    private void CheckPlayerSelectPosition()
    {
        // The arrow lights are cleared at either end of the row, and both are lit in between.
        if (selectPosition == playerTypeID.Length - 1)
        {
            nextLight.color = Color.clear;
            previousLight.color = selectColor;
        }
        else if (selectPosition == 0)
        {
            previousLight.color = Color.clear;
            nextLight.color = selectColor;
        }
        else
        {
            previousLight.color = selectColor;
            nextLight.color = selectColor;
        }
    }
}
