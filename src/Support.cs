/*
 * Drives a helper that grows from 0.2 to 0.8 scale over one second once SetTarget is called. It
 * then follows the PlayerControl object at an offset of width and height, damping each axis
 * separately and mirroring the player's facing. UpdateMe does nothing until the grow finishes,
 * because it reuses the scale captured at that moment. After the player's PlayerModel.timerSupport
 * seconds, Hide spawns a firework particle at the helper's position and recycles the object.
 */
using DG.Tweening;
using UnityEngine;

public class Support : OverridableMonoBehaviour {

    public Transform target;

    bool isReady;

    public float height = 5f;
    public float heightDamping = 2f;

    public float width = 3;
    public float widthDamping = 2;

    float scaleX;
    float scaleY;

    public void SetTarget() {
        transform.localScale = new Vector3(.2f,.2f);
        // A helper taken again from its pool waits for the grow again.
        isReady = false;
        target = FindObjectOfType<PlayerControl>().transform;
        transform.DOScale(.8f, 1).OnComplete(()=>{
            scaleX = transform.localScale.x;
            scaleY = transform.localScale.y;
            isReady = true;
        });
        Invoke("Hide",target.GetComponent<PlayerModel>().timerSupport);
    }
    public override void UpdateMe() {
        if (target == null || !isReady)
            return;

        //current position
        float heightTarget = target.position.y + height;
        float widthTarget = target.position.x + width;
        float Heightnow = transform.position.y;
        float widthnow = transform.position.x;
        //applying new position & damping
        Heightnow = Mathf.Lerp(Heightnow, heightTarget, heightDamping * Time.deltaTime);
        widthnow = Mathf.Lerp(widthnow, widthTarget, widthDamping * Time.deltaTime);

        //setting the position to new position
        transform.position = target.position;
        transform.position = new Vector3(widthnow, Heightnow, transform.position.z);
        transform.localScale = new Vector3(Mathf.Sign(target.transform.localScale.x)*scaleX,scaleY);
    }
    void Hide() {
        ParticleSystem par = PrefabManager.Ins.parFireWork.Spawn(transform.position);
        par.Stop();
        par.Play();
        gameObject.Recycle();
    }
}
