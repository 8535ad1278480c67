/*
 * Runs the crate lottery screen. OnEnable hides the reward panels and resets the buttons, the
 * crate door and the panels' positions and scales. Pressing the chance button picks a reward type
 * and amount, stores them in rewardType and count, and starts the crate-opening tween. When that
 * tween finishes, AfterOpen reads the stored values, shows the matching panel, applies the reward
 * through GameController, refreshes the world UI and achievements, and enables the back button.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class JackPotManager : MonoBehaviour
{
    public static JackPotManager jpm; //Singleton

    public GameObject crateCase;
    public GameObject crateDoor;
    public GameObject lifePanel;
    public GameObject testYourLuckText;
    public Text lifeCountText;
    public GameObject starPanel;
    public Text starCountText;
    public GameObject keyPanel;
    public Text keyText;
    public Button chanceButton;
    public Button backToWorldButton;
    public ParticleSystem lifeParticle;
    public ParticleSystem starParticle;
    public ParticleSystem keyParticle;

    /// <summary>
    /// Written by OnPressJackPotButton and read later by the AfterOpen tween callback.
    /// </summary>
    private int rewardType;  //0: Life, 1: Star, 2:Key

    /// <summary>
    /// The reward amount, passed from the button press to AfterOpen.
    /// </summary>
    private int count = 0;
    private int[] starWeight = { 20, 20, 3, 2, 1 };
    private int[] lifeWeight = { 20, 20, 3, 2, 1};
    /// <summary>
    /// Weights for receiving 1 or 2 keys: 10 out of 13 gives one key and 3 out of 13 gives two.
    /// </summary>
    private int[] keyWeight = { 10, 3 };

    void Awake()
    {
        jpm = this;
    }

    void OnEnable()
    {
        lifePanel.SetActive(false);
        starPanel.SetActive(false);
        keyPanel.SetActive(false);

        chanceButton.interactable = true;
        backToWorldButton.interactable = false;
        chanceButton.transform.localScale = Vector3.one;
        backToWorldButton.transform.localScale = Vector2.zero;
        lifePanel.transform.localScale = Vector2.zero;
        starPanel.transform.localScale = Vector2.zero;
        keyPanel.transform.localScale = Vector2.zero;
        crateDoor.transform.localPosition = new Vector2(0, 50);
        lifePanel.transform.localPosition = Vector2.zero;
        starPanel.transform.localPosition = Vector2.zero;
        keyPanel.transform.localPosition = Vector2.zero;
    }

    public void OnPressJackPotButton()  //Calls when player press the button
    {
        chanceButton.interactable = false;
        Go.to(chanceButton.transform, 0.5f, new GoTweenConfig().scale(0).setEaseType(GoEaseType.BackIn));

        // The integer Random.Range excludes its maximum, so rand is 0 to 99. Values 0 to 35 give
        // life (36%), 36 to 69 give keys (34%), and 70 to 99 give one star (30%).
        int rand = Random.Range(0, 100); //Start Weighted Random
        int value = 0;
        int percent = 0;
        count = 0;

        if (rand >= 70)
        {
            rewardType = 1;
            count = 1;
        }
        else if(rand <= 35)
        {
            rewardType = 0;
            // A life reward refills to maxLife, which is why its panel shows the "full" text and
            // no number.
            count = GameMaster.maxLife;
        }
        else if(rand > 35 && rand < 70)
        {
            rewardType = 2;
            for (int i = 0; i < keyWeight.Length; i++)
            {
                value += keyWeight[i];
            }
            // The roll is 1 to 13. For example, 12 passes the running total of 10, reaches 13 on
            // the second weight and gives count 2, while any roll up to 10 gives count 1.
            rand = Random.Range(1, value + 1);
            for (int i = 0; i < keyWeight.Length; i++)
            {
                percent += keyWeight[i];
                if (rand <= percent)
                {
                    count = i + 1;
                    break;
                }
            }
        }

        OpenCrate();
    }

    void OpenCrate()    //Open the crate: just shake !
    {
        //Text Animation
        Go.to(testYourLuckText.transform, 1f, new GoTweenConfig()
            .scale(1.5f)
            .setEaseType(GoEaseType.Punch));

        // The door rises to y 195 while shaking, and AfterOpen runs only after this tween
        // completes, so the reward is revealed once the door is open.
        Go.to(crateDoor.transform, 1f, new GoTweenConfig().localPosition(new Vector3(0, 195, 0))
        .shake(new Vector3(0, 0, 3f), GoShakeType.Eulers, 1).onComplete(AfterOpen).setEaseType(GoEaseType.ExpoInOut));
    }

    void AfterOpen(object obj)  //When the animation is continuing
    {
        Go.to(crateDoor.transform, 1f, new GoTweenConfig().shake(new Vector3(0,0,3f), GoShakeType.Eulers, 1));
        if(rewardType == 0)
        {
            lifeParticle.Play();
            lifePanel.SetActive(true);
            lifeCountText.text = LanguageManager.Instance.GetTextValue("full");
            Go.to(lifePanel.transform, 1f, new GoTweenConfig().localPosition(new Vector2(0,9))
                .scale(1).setEaseType(GoEaseType.BackOut));
            // Passes maxLife as the refuel amount.
            GameController.gc.ReFuel(count);
        }
        else if(rewardType == 1)
        {
            starParticle.Play();
            starPanel.SetActive(true);
            starCountText.text = "X" + count.ToString();
            Go.to(starPanel.transform, 1f, new GoTweenConfig().localPosition(new Vector2(0, 9))
                .scale(1).setEaseType(GoEaseType.BackOut));
            // The star is added first, so the checks and UI refreshes that follow see the new
            // total.
            GameController.gc.CollectedStarUp(count);
            AstroManager.am.CheckAstro();
            ChangeWorld.change.CheckStartButton();
            ChangeWorld.change.SetMaterialColor();
            ChangeWorld.change.SetWorldPanels();
            WorldMaterialChanger.wmc.SetMaterialColor();
            AchievementSystem.achSys.StarAchievementChecker();
        }else if(rewardType == 2)
        {
            keyParticle.Play();
            keyPanel.SetActive(true);
            keyText.text = "X" + count.ToString();
            Go.to(keyPanel.transform, 1f, new GoTweenConfig().localPosition(new Vector2(0, 9))
                .scale(1).setEaseType(GoEaseType.BackOut));
            GameController.gc.GetKey(count);
            AchievementSystem.achSys.KeyAchievementChecker();
        }

        // Runs after every reward type.
        WorldsSidePanelScript.wsp.ResetAll();
        backToWorldButton.interactable = true;
        Go.to(backToWorldButton.transform, 0.5f, new GoTweenConfig()
            .scale(1).setDelay(1)
            .setEaseType(GoEaseType.BackOut));
    }

    public void BackToWorld()   //Back to the world
    {
        // Leaves the lottery screen through GameController's camera switch.
        GameController.gc.ChangeCamera(true, false);
    }
}
