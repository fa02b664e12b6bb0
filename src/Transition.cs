using DG.Tweening;
using Spine;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Spine-driven scene cover. The close animation hides the screen and the open animation reveals
/// it.
/// </summary>
public class Transition : MonoBehaviour
{
    public static Transition Ins;
    public SkeletonAnimation ani;
    [SpineAnimation]
    public string aniClose;
    [SpineAnimation]
    public string aniOpen;
    UnityAction callback, callback2;
    IEnumerator show;
    


    public float timeDelay = 1;
    // Start is called before the first frame update

    void Awake() {
        // The first instance wins. Later ones are not reachable through Ins.
        if (Ins == null) {
            Ins = this;
        }
    }
    void Start()
    {
        ani.state.SetAnimation(0, aniOpen, false);
        ani.state.Complete += State_Complete;
    }

    /// <summary>
    /// After close, a set callback runs after timeDelay, then open plays. Without one, open plays
    /// at once. callback2 stays set until the next Hide.
    /// </summary>
    void State_Complete(TrackEntry trackEntry)
    {
        if (trackEntry.animation.name.Equals(aniClose) && callback != null)
        {
            if (show != null) StopCoroutine(show);
            show = Show();
            StartCoroutine(show);
        }else if(trackEntry.animation.name.Equals(aniClose) && callback == null)
        {
            ani.state.SetAnimation(0, aniOpen, false);
        }

        if (trackEntry.animation.name.Equals(aniOpen) && callback2 != null)
        {
            callback2.Invoke();
        }
    }

    IEnumerator Show(){
        yield return new WaitForSeconds(timeDelay);
        if(callback != null){
            callback();
        }
        ani.state.SetAnimation(0, aniOpen, false);
        // Cleared so that a later Close opens straight away.
        callback = null;
    }

    public void Hide(UnityAction callback, UnityAction callback2 = null){
        this.callback = callback;
        this.callback2 = callback2;
        ani.state.SetAnimation(0, aniClose, false);
    }

    public void Close() {
        ani.state.SetAnimation(0, aniClose, false);
    }

    public void Open() {
        ani.state.SetAnimation(0, aniOpen, false);
    }
}
