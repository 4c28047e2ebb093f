/*
 * Sets the animator's isThrowing flag on Fire1 and clears it again once the flag has been on for
 * more than 0.8 seconds.
 */
using UnityEngine;

public class CharacterMovement : MonoBehaviour
{
    public Animator anim_;
    private bool isThrowing;
    private float throwCounter_;

    /// public//
    public float speed_;
    public float torque=1;
    public float maxSpeed = 1;
    private bool facingRight = true;

    void Start()
    {
        throwCounter_ = 0;
    }

    void FixedUpdate()
    {
        ThrowCounter();
    }

    void Update()
    {
        Inputs();
    }

    void ThrowCounter()
    {
        // Inside FixedUpdate, Time.deltaTime gives the fixed step, so the counter adds up real
        // time; with a 0.02 s step the flag clears after about 40 steps.
        if (anim_.GetBool("isThrowing"))
        {
            throwCounter_ += Time.deltaTime;
            if (throwCounter_ > 0.8f)
            {
                anim_.SetBool("isThrowing", false);
                throwCounter_ = 0;
            }
        }        
    }

    void Inputs()
    {
        ////////////////Inputs//////////////////        
        if (Input.GetButtonDown("Fire1"))
        {
            anim_.SetBool("isThrowing", true);
        }
    }

    void Flip()
    {
        // Mirrors the object by negating its x scale and keeps facingRight in step with it.
        facingRight = !facingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }
}
