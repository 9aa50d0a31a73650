/*
 * Shows and hides the bonus-mode overlays: a shared fade image paired with the bonus, tap or
 * game-over text, and a cooldown slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusPlayManager : MonoBehaviour
{
    public Image bounsFade;

    public Text bonusText;
    public Text tapText;
    public Text gameoverText;

    public Slider coolSlider;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ShowCoolImage()
    {
        coolSlider.transform.gameObject.SetActive(true);
        coolSlider.value = 1f;
    }

    public void HiddenCoolImage()
    {
        coolSlider.transform.gameObject.SetActive(false);
    }

    public void UpdateCoolImage(float nowTime, float maxTime)
    {
        // The slider drains as time passes: a nowTime of 0.5 with a maxTime of 2 gives 0.75, and
        // it reaches 0 when nowTime equals maxTime.
        coolSlider.value = 1f - (nowTime / maxTime);
    }

    ////////////////////////////////////////////////////////////

    public void ShowBonusText()
    {
        bounsFade.transform.gameObject.SetActive(true);
        bonusText.transform.gameObject.SetActive(true);

        // The tap hint shows only while fewer than five plays have been counted.
        if (GameDataManager.Instance.GetTotalPlayCount() < 5)
        {
            tapText.transform.gameObject.SetActive(true);
        }
    }

    public void HiddenBonusText()
    {
        // The fade is shared with the game-over overlay, so hiding either one also hides it for
        // the other.
        bounsFade.transform.gameObject.SetActive(false);
        bonusText.transform.gameObject.SetActive(false);
        tapText.transform.gameObject.SetActive(false);
    }

    public void ShowGameoverText()
    {
        bounsFade.transform.gameObject.SetActive(true);
        gameoverText.transform.gameObject.SetActive(true);
    }

    public void HiddenGameoverText()
    {
        bounsFade.transform.gameObject.SetActive(false);
        gameoverText.transform.gameObject.SetActive(false);
    }
}
