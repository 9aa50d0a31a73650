/*
 * Maps the detail idle, open and close animations to ChangeAni indices 0, 1 and 2.
 */
using UnityEngine;

public class CardViewAni : AnimatorAni
{
    public void DetailIdle()
    {
        ChangeAni(0);
    }

    public void DetailOpen()
    {
        ChangeAni(1);
    }

    public void DetailClose()
    {
        ChangeAni(2);
    }
}
