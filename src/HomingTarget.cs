/*
 * Steers a Rigidbody2D each physics step toward either the assigned target or a random point. It
 * moves at constant speed along its local up axis and turns through angular velocity.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class HomingTarget : MonoBehaviour
{
    public Transform target;
    public float speed = 5f;
    public float rotateSpeed = 200f;
    public float changeTime = 10f;
    public bool isRandom;
    private float timer = 0f;
    public Vector3 randPos;
    private Rigidbody2D rb;

    void OnEnable()
    {
        rb = GetComponent<Rigidbody2D>();
        // Picking a point on enable makes randPos valid before the first FixedUpdate in random
        // mode.
        if(isRandom)
        {
            RandomPos(3f, 5f);
        }
    }

    void FixedUpdate()
    {
        // 리지드바디는 FixedUpdate로 위치, 회전값 조작
        Vector2 direction;
        if (isRandom)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so with changeTime at 10
            // a new point is chosen about every 10 seconds.
            timer += Time.deltaTime;
            if(timer >= changeTime)
            {
                RandomPos(3f, 5f);
                timer = 0f;
            }
            direction = (Vector2)randPos - rb.position;
        }
        else
        {
            direction = (Vector2)target.position - rb.position;
        }
        
        // 타겟 방향을 정규화해준다.
        direction.Normalize();

        // The z value is the sine of the angle from direction to up. For example, direction (1,0)
        // and up (0,1) give 1, so angularVelocity becomes -200, a clockwise turn toward the right.
        float rotateAmountToTarget = Vector3.Cross(direction, transform.up).z;

        // 이제 rotate를 적용시킨다.
        // 회전을 각속도로 적용시키며, - 부호로 양(음)수 강도에 자연스러운 rotateToTarget을 만들어준다.
        rb.angularVelocity = -rotateAmountToTarget * rotateSpeed;

        rb.velocity = transform.up * speed;
    }

    void RandomPos(float xMeasure, float yMeasure)
    {
        // The point is compared with rb.position, so it lies in world space with x in [-3,3] and y
        // in [-5,5].
        randPos = new Vector3(Random.Range(-xMeasure, xMeasure), Random.Range(-yMeasure, yMeasure), 0);
    }
}
