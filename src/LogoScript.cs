/*
 * Runs the splash sequence and then loads scene 1. Awake picks the localization language from the
 * system language. Start fades the panel from startColor to endColor; that completion pops every
 * object in gos in with staggered tweens. The last one then shrinks them all out, and the final
 * shrink calls StartTheGame. StartTheGame shows the loading text and fades the panel back before
 * LoadTheGame starts the async scene load. Touch or Space after timeToSkip seconds jumps straight
 * to StartTheGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LogoScript : MonoBehaviour
{
    public List<GameObject> gos;
    public GameObject fadePanel;
    public Color startColor, endColor;
    public Image worldBG, world;
    public GameObject loadingGo;

    bool isTouched, nextStep;
    float timer;

    public float timeToSkip;

    void Awake()
    {
        SetLanguage();
    }

    void SetLanguage()
    {
        // Only simplified and traditional Chinese are matched; every other system language falls
        // back to en.
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            SmartLocalization.LanguageManager.Instance.ChangeLanguage("zh-CHS");
            SmartLocalization.LanguageManager.Instance.defaultLanguage = "zh-CHS";
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            SmartLocalization.LanguageManager.Instance.ChangeLanguage("zh-CHT");
            SmartLocalization.LanguageManager.Instance.defaultLanguage = "zh-CHT";
        }
        else
        {
            SmartLocalization.LanguageManager.Instance.ChangeLanguage("en");
            SmartLocalization.LanguageManager.Instance.defaultLanguage = "en";
        }
    }

    void Start()
    {
        loadingGo.SetActive(false);
        fadePanel.SetActive(true);
        fadePanel.GetComponent<Image>().color = startColor;
        Go.to(fadePanel.GetComponent<Image>(), 1f, new GoTweenConfig().colorProp("color", endColor).setEaseType(GoEaseType.Linear).setDelay(0.2f).onComplete(AnimateNameIn));
    }

    void Update()
    {
        timer += Time.deltaTime;

        // nextStep blocks a second skip; StartTheGame sets it too, so a touch after the animated
        // chain has reached it does not restart the sequence.
        if (GetTouch() && !nextStep && timer > timeToSkip)
        {
            StartTheGame(null);
            nextStep = true;
        }
    }

    void KillAllTweens()
    {
        for (int i = 0; i < gos.Count; i++)
        {
            Go.killAllTweensWithTarget(gos[i].transform);
        }
    }

    public bool GetTouch()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            return true;
        }

        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch touch = Input.GetTouch(i);

                // True if any touch began this frame; touches that are held or ending count as no
                // input.
                if (touch.phase == TouchPhase.Began)
                {
                    isTouched = true;
                    break;
                }
                else
                {
                    isTouched = false;
                }
            }
        }
        else
        {
            isTouched = false;
        }

        return isTouched;
    }

    public void AnimateNameIn(object obj)
    {
        for (int i = 0; i < gos.Count; i++)
        {
            // Only the first 70 entries get a random gray: hue and saturation 0, value between 0.5
            // and 1.
            if (i < 70)
            {
                gos[i].GetComponent<Image>().color = UnityEngine.Random.ColorHSV(0f, 0f, 0, 0, .5f, 1f);
            }

            if (gos.Count - 1 == i)
            {
                // Delays grow by 0.01 s per index after a 1 s wait, so only the last,
                // longest-delayed tween chains the next step; with 80 entries it ends at 1.79 +
                // 0.5 = 2.29 s.
                Go.to(gos[i].transform, 0.5f, new GoTweenConfig().scale(1f, false).setEaseType(GoEaseType.BackOut).setDelay(i * 0.01f + 1f).onComplete(AnimateNameToGame));
            }
            else
            {
                Go.to(gos[i].transform, 0.5f, new GoTweenConfig().scale(1f, false).setEaseType(GoEaseType.BackOut).setDelay(i * 0.01f + 1f));
            }
        }
    }

    public void AnimateNameToGame(object obj)
    {
        for (int i = 0; i < gos.Count; i++)
        {
            if (gos.Count - 1 == i)
            {
                Go.to(gos[i].transform, 0.5f, new GoTweenConfig().scale(0, false).setEaseType(GoEaseType.BackIn).setDelay(i * 0.01f + 1f).onComplete(StartTheGame));
            }
            else
            {
                Go.to(gos[i].transform, 0.5f, new GoTweenConfig().scale(0, false).setEaseType(GoEaseType.BackIn).setDelay(i * 0.01f + 1f));
            }
        }
    }

    void StartTheGame(object obj)
    {
        // Kills the pending chain tweens so that a skip leaves no gos animation or panel fade
        // running.
        KillAllTweens();
        Go.killAllTweensWithTarget(fadePanel.GetComponent<Image>());

        // Loading text starts at zero scale and pops to full size after 0.5 s.
        loadingGo.transform.localScale = Vector2.zero;
        loadingGo.SetActive(true);
        loadingGo.GetComponent<Text>().text = SmartLocalization.LanguageManager.Instance.GetTextValue("pleaseWait");
        Go.to(loadingGo.transform, 0.5f, new GoTweenConfig().scale(1f, false).setDelay(0.5f).setEaseType(GoEaseType.BackOut));
        nextStep = true;
        Go.to(fadePanel.GetComponent<Image>(), 1f, new GoTweenConfig().colorProp("color", startColor).setEaseType(GoEaseType.Linear).setDelay(0.2f).onComplete(LoadTheGame));
    }

    void LoadTheGame(object obj)
    {
        worldBG.gameObject.SetActive(true);
        // Started by name, so renaming Loading breaks this call.
        StartCoroutine("Loading");
    }

    IEnumerator Loading()
    {
        var _async = SceneManager.LoadSceneAsync(1);

        while (!_async.isDone)
        {
            // Mirrors the load progress, from 0 toward 1, into the world image's fill each frame.
            world.fillAmount = _async.progress;
            yield return null;
        }
    }
}
