using UnityEngine;

/// <summary>
/// A pooled arrow. Move starts the flight; on arrival it hides and takes its archer's attack level
/// from the target's hp.
/// </summary>
public class ArrowBlock : MonoBehaviour
{
    private float speed = 1500f;
    private int archerIndex;
    private int targetIndex;
    private Vector3 targetPosition;
    private bool isMove;

    // Update is called once per frame
    void Update()
    {
        if (!isMove)
        {
            return;
        }

        transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);
        if (transform.position == targetPosition)
        {
            isMove = false;
            gameObject.SetActive(false);
            Hit();
        }
    }

    public void SetArcherIndex(int idx)
    {
        archerIndex = idx;
    }

    public void Move(Vector3 target, int zIdx)
    {
        targetPosition = target;
        targetIndex = zIdx;
        isMove = true;
    }

    private void Hit()
    {
        int[] zHp = GameDataManager.Instance.zHp;
        // Never below 0; an empty cell takes nothing.
        int damage = Mathf.Min(GameDataManager.Instance.GetArcherAtk(archerIndex), zHp[targetIndex]);
        if (damage > 0)
        {
            zHp[targetIndex] -= damage;
            GameDataManager.Instance.AddScore(damage);
        }
    }
}
