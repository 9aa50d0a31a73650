/*
 * Runs four bonus-mode archer columns. Start builds one block and a pool of twenty arrows for each
 * column. Each frame, every column picks a target from GameDataManager.Instance.zHp, read as four
 * rows of four slots, and fires an arrow when its block raises arrowStart. A column with no living
 * target is sent back to ready. The blocks and arrows exist only once Start has run, so
 * BonusGameStart and the other block calls depend on it, and arrows fly only after BonusGotoAttack
 * sets isAttack.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusBlockManegement : MonoBehaviour
{
    public GameObject blockCanvas;
    public GameObject bonusBlockPrefab;
    public GameObject arrowPrefab;

    /// <summary>
    /// Indexed by the target slot that GetArrowTargetPostion returns, so it needs an entry for
    /// every slot up to 15.
    /// </summary>
    public Transform[] targetBase;

    /// <summary>
    /// Row 0 is where each column's block stands and row 1 is where its arrows launch; Start fills
    /// both from the first two children of this transform.
    /// </summary>
    private GameObject[,] bonusBlockBase;
    private GameObject[] bonusBlocks;
    /// <summary>
    /// Pool of 80 arrows, 20 per column, where column c uses indices c*20 to c*20+19.
    /// </summary>
    private GameObject[] arrows;

    /// <summary>
    /// Per column, the next pool slot to fire.
    /// </summary>
    private int[] nowArrow;
    /// <summary>
    /// Per column, the zHp slot currently aimed at, or -1 when the column has no living target; it
    /// starts on the front row, slots 12 to 15.
    /// </summary>
    private int[] nowTarget;
    private bool isAttack;

    void Awake()
    {
        bonusBlockBase = new GameObject[2, 4];

        bonusBlocks = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            bonusBlocks[i] = null;
        }

        arrows = new GameObject[1 * 4 * 20];
        for (int i = 0; i < (1 * 4 * 20); i++)
        {
            arrows[i] = null;
        }

        nowArrow = new int[4];
        for (int i = 0; i < 4; i++)
        {
            nowArrow[i] = 0;
        }
        nowTarget = new int[4];
        for (int i = 0; i < 4; i++)
        {
            nowTarget[i] = 12 + i;
        }

    }

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                bonusBlockBase[i, j] = transform.GetChild(i).GetChild(j).gameObject;
            }
        }

        for (int i = 0; i < 4; i++)
        {
            bonusBlocks[i] = Instantiate(bonusBlockPrefab);
            bonusBlocks[i].transform.SetParent(blockCanvas.transform, false);
            bonusBlocks[i].transform.position = bonusBlockBase[0, i].transform.position;
            bonusBlocks[i].SetActive(false);
        }

        for (int i = 0; i < 20; i++)
        {
            // Arrows are parked hidden at their column's block position, and UpdateArrow moves
            // each one to the launch point when it fires.
            arrows[i + 0] = Instantiate(arrowPrefab);
            arrows[i + 0].transform.SetParent(blockCanvas.transform, false);
            arrows[i + 0].transform.position = bonusBlockBase[0, 0].transform.position;
            arrows[i + 0].SetActive(false);
        }

        for (int i = 0; i < 20; i++)
        {
            arrows[i + 20] = Instantiate(arrowPrefab);
            arrows[i + 20].transform.SetParent(blockCanvas.transform, false);
            arrows[i + 20].transform.position = bonusBlockBase[0, 1].transform.position;
            arrows[i + 20].SetActive(false);
        }

        for (int i = 0; i < 20; i++)
        {
            arrows[i + 40] = Instantiate(arrowPrefab);
            arrows[i + 40].transform.SetParent(blockCanvas.transform, false);
            arrows[i + 40].transform.position = bonusBlockBase[0, 2].transform.position;
            arrows[i + 40].SetActive(false);
        }

        for (int i = 0; i < 20; i++)
        {
            arrows[i + 60] = Instantiate(arrowPrefab);
            arrows[i + 60].transform.SetParent(blockCanvas.transform, false);
            arrows[i + 60].transform.position = bonusBlockBase[0, 3].transform.position;
            arrows[i + 60].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Targets are refreshed first, so UpdateArrow fires at this frame's target and skips a
        // column that has just emptied.
        UpdateArrowTarget();
        UpdateArrow();
    }

    public void BonusGameStart()
    {
        for (int i = 0; i < 4; i++)
        {
            bonusBlocks[i].SetActive(true);
        }

        BonusGotoReady();
    }

    public void BonusGotoReady()
    {
        for (int i = 0; i < 4; i++)
        {
            bonusBlocks[i].GetComponent<BonusBlock>().GotoReadyState();
        }

        isAttack = false;
    }

    public void BonusGotoAttack()
    {
        for (int i = 0; i < 4; i++)
        {
            bonusBlocks[i].GetComponent<BonusBlock>().GotoAttackState();
        }

        isAttack = true;
    }

    public void HiddenBonusBlock()
    {
        for (int i = 0; i < 4; i++)
        {
            bonusBlocks[i].SetActive(false);
        }
    }

    public void BonusAttackStart()
    {
        for (int i = 0; i < 4; i++)
        {
            bonusBlocks[i].GetComponent<BonusBlock>().SetAttackStart();
        }
    }

    public void UpdateArrow()
    {
        if (!isAttack)
        {
            return;
        }

        for (int arrowIdx = 0; arrowIdx < 4; arrowIdx++)
        {
            if (nowTarget[arrowIdx] == -1)
            {
                continue;
            }

            // The block sets arrowStart and the code below clears it, so each raise fires exactly
            // one arrow.
            if (bonusBlocks[arrowIdx].GetComponent<BonusBlock>().arrowStart)
            {
                arrows[(arrowIdx * 20) + nowArrow[arrowIdx]].SetActive(true);
                arrows[(arrowIdx * 20) + nowArrow[arrowIdx]].transform.position = bonusBlockBase[1, arrowIdx].transform.position;
                arrows[(arrowIdx * 20) + nowArrow[arrowIdx]].GetComponent<ArrowBlock>().SetArcherIndex(arrowIdx);
                arrows[(arrowIdx * 20) + nowArrow[arrowIdx]].GetComponent<ArrowBlock>().Move(targetBase[nowTarget[arrowIdx]].position, nowTarget[arrowIdx]);

                // After slot 19 the counter wraps to 0, so a column's 21st shot reuses its first
                // arrow.
                nowArrow[arrowIdx]++;
                if (nowArrow[arrowIdx] > 19)
                {
                    nowArrow[arrowIdx] = 0;
                }

                bonusBlocks[arrowIdx].GetComponent<BonusBlock>().arrowStart = false;

                SoundManager.Instance.SoundPlay(SoundManager.EffectSoundList.Arrow);
            }
        }
    }

    public void UpdateArrowTarget()
    {
        for (int arrowIdx = 0; arrowIdx < 4; arrowIdx++)
        {
            // This runs every frame whether attacking or not, so a column whose target is gone is
            // put back in ready on each frame it stays empty.
            nowTarget[arrowIdx] = GetArrowTargetPostion(arrowIdx);

            if (nowTarget[arrowIdx] == -1)
            {
                bonusBlocks[arrowIdx].GetComponent<BonusBlock>().GotoReadyState();
            }
        }
    }

    public int GetArrowTargetPostion(int idx)
    {
        // If no enemy in the column has hp above zero, -1 is returned.
        int returnIdx = -1;
        // Slots are checked from the highest row down, so column 1 tries 13, then 9, 5 and 1, and
        // returns the first one with hp above zero.
        if (GameDataManager.Instance.zHp[12 + idx] > 0)
        {
            returnIdx = 12 + idx;
        }
        else if (GameDataManager.Instance.zHp[8 + idx] > 0)
        {
            returnIdx = 8 + idx;
        }
        else if (GameDataManager.Instance.zHp[4 + idx] > 0)
        {
            returnIdx = 4 + idx;
        }
        else if (GameDataManager.Instance.zHp[0 + idx] > 0)
        {
            returnIdx = 0 + idx;
        }
        return returnIdx;
    }
}
