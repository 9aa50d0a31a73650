/*
 * Runs a one-shot card reveal. It starts idle, switches to the open animation on its first frame,
 * and after two seconds plays the close animation and stays closed; DestroyGetCardAni removes the
 * whole GameObject.
 */
using UnityEngine;

public class GetCardAniControl : AnimatorAni
{
    public enum State
    {
        Ready,
        Open,
        Close,
    }

    public State currentState;
    private float stateTimer;
    // Ready -> Open

    private float openDelay = 2f;

    void Start()
    {
        // currentState already defaults to Ready, so this call returns early and leaves stateTimer
        // untouched.
        ChangeState(State.Ready);
        GetCardAniIdle();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateState();
    }

    ////////////////////////////////////////////////////////////

    void UpdateState()
    {
        stateTimer += Time.deltaTime;
        switch (currentState)
        {
            case State.Ready:
                ReadyState();
                break;
            case State.Open:
                OpenState();
                break;
            case State.Close:
                CloseState();
                break;
        }
    }

    public void ChangeState(State newState)
    {
        // Repeating the current state does nothing, so the timer keeps running instead of
        // restarting.
        if (currentState == newState)
        {
            return;
        }
        stateTimer = 0;
        currentState = newState;
    }

    void ReadyState()
    {
        // Ready lasts one frame, because the first Update moves straight to Open.
        GotoOpenState();
    }

    void OpenState()
    {
        // stateTimer was zeroed on entering Open, so this waits openDelay seconds from the switch.
        if (stateTimer > openDelay)
        {
            GotoCloseState();
            return;
        }
    }

    void CloseState()
    {

    }

    public void GotoOpenState()
    {
        ChangeState(State.Open);
        GetCardAniOpen();
    }

    public void GotoCloseState()
    {
        ChangeState(State.Close);
        GetCardAniClose();
    }

    /////////////////////////////////////////////////////////////

    public void DestroyGetCardAni()
    {
        Destroy(transform.gameObject);
    }

    public void GetCardAniIdle()
    {
        ChangeAni(0);
    }

    public void GetCardAniOpen()
    {
        ChangeAni(1);
    }

    public void GetCardAniClose()
    {
        ChangeAni(2);
    }
}
