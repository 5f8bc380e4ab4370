/*
 * Drives one level-select button: it shows whether the level is unlocked, saves the level's star
 * count in PlayerPrefs and starts the level on click. SetLevelNum takes the level number from the
 * GameObject name, loads the saved stars and refreshes the button. It relies on Awake having
 * already cached the button and label.
 */
using System;
using UnityEngine;

public class LevelGui : MonoBehaviour
{
    public const string STAR_ON = "Star copy";
    public const string STAR_OFF = "StarGreyed";

    private const string STAR_SAVE = "LevelStars";

    private const string SPRITE_SELECTED = "NormalSmallLevelButton";
    private const string SPRITE_NORMAL = "SmallLevelButtonHovered";

    private const float TWEEN_SCALE = 1.2f;
    private const float TWEEN_TIME = 0.4f;

    public string hint;
    public UILabel hintLabel;

    public int LevelNum;
    public float TimeToComplete;
    public float PractiseTimeToComplete;
    public int Stars;

    [SerializeField] public float Star2Time;
    [SerializeField] public float Star3Time;
    [SerializeField] public ParkingChecker.TypeOfParking ParkingType;

    private UIImageButton _imageButton;
    [SerializeField]
    private UILabel _label;

    private TweenScale _tweenScale;

    [SerializeField]
    private UISprite _star1, _star2, _star3;

    private Vector3 _defaultScale;

    public bool IsUnlocked
    {
        get
        {
            // With an unlocked count of 3, level 3 is unlocked and level 4 is not.
            return P_Levels.I.LevelUnlockedCnt >= LevelNum;
        }
    }

    void Awake()
    {
        _imageButton = GetComponentInChildren<UIImageButton>();
        _label = GetComponentInChildren<UILabel>();

        LevelButtonMessage lbm = GetComponentInChildren<LevelButtonMessage>();
        lbm.OnLevelDoubleClick += () =>
        {
            P_Levels.I.CurrentLevelCnt = LevelNum;
            P_Levels.I.UpdateAllLevelGui();
            GuiManager.I.FadeOutAll();
            P_Difficulty.I.Easy();
            P_Levels.I.LoadSelectedLevel();
        };

        // A single click runs the same steps as a double click: select, fade out all panels, set
        // easy difficulty and load the level.
        lbm.OnLevelSingleClick += lbm.OnLevelDoubleClick;

        _defaultScale = transform.localScale;
    }

    public void UpdateGui()
    {
        if (IsUnlocked)
        {
            _imageButton.isEnabled = true;
            _label.enabled = true;
        }
        else
        {
            _imageButton.isEnabled = false;
            _label.enabled = false;
        }
        // Writes the stars on every refresh, under a key such as LevelStars7 for level 7.
        PlayerPrefs.SetInt(STAR_SAVE + LevelNum, Stars);
    }

    public void SetLevelNum()
    {
        // The GameObject must be named as a plain integer such as "7", or Int32.Parse throws.
        LevelNum = Int32.Parse(name);
        _label.text = LevelNum.ToString();
        Stars = PlayerPrefs.GetInt(STAR_SAVE + LevelNum, 0);
        UpdateGui();
    }
}
