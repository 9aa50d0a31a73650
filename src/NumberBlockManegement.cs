using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The play board. Child i of this transform is the cell that shows zHp[i]. A swipe moves the zombies
/// by the 2048 rules.
/// </summary>
public class NumberBlockManegement : MonoBehaviour
{
    public enum MoveDir { Left, Right, Up, Down };

    private float minSwipe = 50f;
    private Vector2 touchStart;
    private bool isShowCard = true;
    private int[] showHp = new int[16];

    // Update is called once per frame
    void Update()
    {
        if (GameDataManager.Instance.stateGameOver == 0 && Input.touchCount > 0)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                touchStart = Input.touches[0].position;
            }
            if (Input.touches[0].phase == TouchPhase.Ended)
            {
                // Screen y grows upward.
                float dx = Input.touches[0].position.x - touchStart.x;
                float dy = Input.touches[0].position.y - touchStart.y;
                if (Mathf.Abs(dx) > Mathf.Abs(dy) && Mathf.Abs(dx) > minSwipe)
                {
                    MoveBlock(dx < 0 ? MoveDir.Left : MoveDir.Right);
                }
                else if (Mathf.Abs(dy) > minSwipe)
                {
                    MoveBlock(dy > 0 ? MoveDir.Up : MoveDir.Down);
                }
            }
        }

        UpdateCard();
    }

    /// <summary>
    /// Slides every zombie toward the wall of dir; two of equal hp that meet merge, each at most once,
    /// the pair nearest the wall first. Up moves toward row 0. Returns whether the board changed.
    /// </summary>
    public bool MoveBlock(MoveDir dir)
    {
        int[] zHp = GameDataManager.Instance.zHp;
        bool isMove = false;

        for (int line = 0; line < 4; line++)
        {
            // cells[k] is the k-th cell of the line counted from the wall.
            int[] cells = new int[4];
            for (int k = 0; k < 4; k++)
            {
                int pos = (dir == MoveDir.Right || dir == MoveDir.Down) ? 3 - k : k;
                cells[k] = (dir == MoveDir.Left || dir == MoveDir.Right) ? line * 4 + pos : pos * 4 + line;
            }

            int next = 0;
            bool canMerge = false;
            for (int k = 0; k < 4; k++)
            {
                int hp = zHp[cells[k]];
                if (hp == 0)
                {
                    continue;
                }
                zHp[cells[k]] = 0;

                if (canMerge && zHp[cells[next - 1]] == hp)
                {
                    zHp[cells[next - 1]] = hp * 2;
                    GameDataManager.Instance.AddScore(hp * 2);
                    GameDataManager.Instance.OpenCard(GameDataManager.Instance.GetCardNum(hp * 2));
                    canMerge = false;
                    isMove = true;
                }
                else
                {
                    zHp[cells[next]] = hp;
                    canMerge = true;
                    isMove |= (next != k);
                    next++;
                }
            }
        }

        if (isMove)
        {
            GameDataManager.Instance.AddNewZombie();
            if (IsNoMove(zHp))
            {
                GameDataManager.Instance.stateGameOver = 1;
            }
        }
        return isMove;
    }

    /// <summary>
    /// No cell is empty and no two neighbours are equal.
    /// </summary>
    private bool IsNoMove(int[] zHp)
    {
        for (int i = 0; i < 16; i++)
        {
            if (zHp[i] == 0 || (i % 4 < 3 && zHp[i] == zHp[i + 1]) || (i < 12 && zHp[i] == zHp[i + 4]))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Each cell shows while the cards are shown and its zombie is alive, with its card's sprite.
    /// </summary>
    private void UpdateCard()
    {
        int[] zHp = GameDataManager.Instance.zHp;
        for (int i = 0; i < 16; i++)
        {
            GameObject cell = transform.GetChild(i).gameObject;
            cell.SetActive(isShowCard && zHp[i] > 0);
            if (zHp[i] > 0 && showHp[i] != zHp[i])
            {
                showHp[i] = zHp[i];
                cell.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/2048/z" + GameDataManager.Instance.GetCardNum(zHp[i]).ToString() + "/00");
            }
        }
    }

    public void ShowAllCard()
    {
        isShowCard = true;
    }

    public void HiddenAllCard()
    {
        isShowCard = false;
    }
}
