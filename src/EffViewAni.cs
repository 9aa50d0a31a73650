/*
 * Plays a 16-frame effect on its Image, stepping one sprite about every 1/20 s after GotoStateEff
 * and otherwise holding the last frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffViewAni : MonoBehaviour
{
    private Sprite[] sprites;
    private int maxSprite = 16;
    private float stateTimer;
    private float aniDelay = (1f / 20f);
    public int nowState;
    public int nowSprite;

    public bool arrowStart;

    // Start is called before the first frame update
    void Start()
    {
        maxSprite = 16;
        sprites = new Sprite[maxSprite];
        for (int i = 0; i < maxSprite; i++)
        {
            sprites[i] = Resources.Load<Sprite>("Image/2048/eff/" + i.ToString());
        }

        nowSprite = 0;
        nowState = 0;
    }

    // Update is called once per frame
    void Update()
    {
        stateTimer += Time.deltaTime;
        if (stateTimer > aniDelay)
        {
            // Resetting to zero drops any overshoot, so the real pace depends on frame time.
            stateTimer = 0f;
            switch (nowState)
            {
                case 0:
                    nowSprite = 15;
                    break;
                case 1:
                    nowSprite++;
                    // Playback shows sprites 1 to 15: when nowSprite reaches 15 the state returns
                    // to 0, which keeps it at 15.
                    if (nowSprite > 14)
                    {
                        nowState = 0;
                    }
                    break;
            }
            transform.gameObject.GetComponent<Image>().sprite = sprites[nowSprite];
        }
    }

    public void GotoStateEff()
    {
        nowState = 1;
        // Sprite 0 is only the start value, because the first tick advances to 1 before anything
        // is drawn.
        nowSprite = 0;
    }
}
