/*
 * Plays Spine close and open animations as a screen transition through the static Ins instance.
 * Hide stores the callbacks and plays close. When close completes, Show waits timeDelay seconds of
 * scaled time, runs the callback and then plays open; with no callback, open plays at once. When
 * open completes, callbackOpened runs. Close and Open only play their animation.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Transition : MonoBehaviour
{
    public static Transition Ins;
    public SkeletonAnimation ani;
    [SpineAnimation]
    public string aniClose;
    [SpineAnimation]
    public string aniOpen;
    UnityAction callback, callbackOpened;
    IEnumerator show;
    


    public float timeDelay = 1;
    // Start is called before the first frame update

    void Awake() {
        // Only the first instance becomes Ins; later instances leave it unchanged.
        if (Ins == null) {
            Ins = this;
        }
    }
    void Start()
    {
        ani.state.SetAnimation(0, aniOpen, false);
        // The Complete handler is subscribed once and sees every animation that finishes on this
        // skeleton.
        ani.state.Complete += State_Complete;
    }

    /// <summary>
    /// After close, a set callback runs after timeDelay, then open plays. Without one, open plays
    /// at once. callbackOpened stays set until the next Hide.
    /// </summary>
    void State_Complete(TrackEntry trackEntry)
    {
        if (trackEntry.animation.name.Equals(aniClose) && callback != null)
        {
            // Stops a pending Show so that a repeated close does not run the callback twice.
            if (show != null) StopCoroutine(show);
            show = Show();
            StartCoroutine(show);
        }else if(trackEntry.animation.name.Equals(aniClose) && callback == null)
        {
            ani.state.SetAnimation(0, aniOpen, false);
        }

        if (trackEntry.animation.name.Equals(aniOpen) && callbackOpened != null)
        {
            callbackOpened.Invoke();
        }
    }

    IEnumerator Show(){
        yield return new WaitForSeconds(timeDelay);
        if(callback != null){
            callback();
        }
        ani.state.SetAnimation(0, aniOpen, false);
        // Clearing the callback means that a later Close with no Hide goes straight back to open.
        callback = null;
    }

    /// <summary>
    /// Overwrites both callbacks, so leaving out callbackOpened clears one set by an earlier Hide.
    /// </summary>
    public void Hide(UnityAction callback, UnityAction callbackOpened = null){
        this.callback = callback;
        this.callbackOpened = callbackOpened;
        ani.state.SetAnimation(0, aniClose, false);
    }

    public void Close() {
        ani.state.SetAnimation(0, aniClose, false);
    }

    public void Open() {
        ani.state.SetAnimation(0, aniOpen, false);
    }
}
