/// <summary>
/// Extends EnemyJump: each enable resets state to normal and sets gravity scale and scaleY to 1,
/// then Setup switches state to move 1.5 seconds later; Update skips the base logic while state is
/// none.
/// </summary>
public class EnemyBoss : EnemyJump
{
    protected override void OnEnable()
    {
        base.OnEnable();
        this.state = State.normal;
        this.rib.gravityScale = 1f;
        this.scaleY = 1f;
        Invoke("Setup", 1.5f);
    }

    protected override void OnDisable()
    {
        if (enabled)
        {
            base.OnDisable();
            SetAnimation(aniNormal, true);
        }
    }
    private void Setup()
    {
        this.state = State.move;
    }

    protected override void Update()
    {
        if (state == State.none)
            return;
        base.Update();
    }

    protected override void Start()
    {
        base.Start();
        this.scaleY = 1f;
    }
}
