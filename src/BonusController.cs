/*
 * Keeps a pause flag that Pause and Resume set and, while it is clear, checks the phase of the
 * first active touch each frame.
 */
using UnityEngine;

public class BonusController : MonoBehaviour
{
    private bool isPause;

    private bool isClear;

    private BonusBlockManegement bonusManegement;

    private bool isTouchStart;

    // Start is called before the first frame update
    void Start()
    {
        // Expects BonusBlockManegement on the same GameObject; without it, the field stays null.
        bonusManegement = GetComponent<BonusBlockManegement>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isPause)
        {
            if (Input.touchCount > 0)
            {
                // Only the first touch is examined, and any further fingers are ignored.
                if (Input.touches[0].phase == TouchPhase.Began)
                {
                }
                if (Input.touches[0].phase == TouchPhase.Canceled)
                {
                }
                if (Input.touches[0].phase == TouchPhase.Ended)
                {
                }
                if (Input.touches[0].phase == TouchPhase.Moved)
                {
                }
                if (Input.touches[0].phase == TouchPhase.Stationary)
                {
                }
            }
        }
    }

    public void Pause()
    {
        isPause = true;
    }

    public void Resume()
    {
        isPause = false;
    }

    public void InitTouch()
    {
        
    }
}
