/*
 * Bends the road shader on a timed cycle of straight road, approaching crossing and turn. Update
 * moves through three phases in order: while neither flag is set, timer counts to directRoadTime;
 * then crossComing lowers offset from OffsetStarts to zero at the player's speed; then inCross
 * waits five seconds and eases the X bend back toward zero. The timers and both flags are
 * serialized so the current phase shows in the Inspector.
 */
using UnityEngine;

public class BendRoad : MonoBehaviour
{
    public ShaderBend bender;
    float offset;

    /// <summary>
    /// Seconds of straight road before the next crossing; after each crossing it is re-rolled to an
    /// integer from 10 to 29.
    /// </summary>
    float directRoadTime = 30f;

    [SerializeField]
    float timer = 0f;

    [SerializeField]
    float crossTimer = 0f;

    [SerializeField]
    bool crossComing = false;

    [SerializeField]
    bool inCross = false;

    public float OffsetStarts = 100f;    

    void Start()
    {
        bender.SetX(0);
        bender.SetY(0);

        bender.SetOffset(OffsetStarts);
    }

    // Update is called once per frame
    void Update()
    {
        float speed = PlayerControl.instance.rigidbodySpeed;
        if (!crossComing&&!inCross)
        {
            timer += Time.deltaTime;
            if (timer > (directRoadTime))
            {
                timer = 0;
                float posCross = 70;

                // The integer roll is 0 to 9, so values 6 to 9 (four of ten) put the crossing at
                // -70 instead of 70.
                int rnd = Random.Range(0, 10);

                if (rnd > 5)
                {
                    posCross *= -1;
                }

                bender.SetX(posCross);
                bender.SetOffset(OffsetStarts);

                this.offset = OffsetStarts;

                crossComing = true;
            }
        }

        if (crossComing)
        {
            // Offset falls by speed per second, so at speed 20 an offset of 100 reaches zero in 5
            // seconds.
            offset -= Time.deltaTime * speed;

            bender.SetOffset(offset);

            if (offset <= 0)
            {
                crossComing = false;
                timer = 0;
                inCross = true;
            }
        }

        if (inCross)
        {           
            crossTimer+= Time.deltaTime;

            if(crossTimer>5)
            {
                
                // The bend shrinks at half the speed per second; the phase ends once the value
                // IncX returns is within 1 of zero.
                float bendX = bender.IncX(-speed / 2 * Time.deltaTime);
                if (Mathf.Abs(bendX) <= 1)
                {
                    inCross = false;
                    crossTimer = 0;
                    timer = 0;

                    directRoadTime = Random.Range(10, 30);
                }
            }
        }
    }
}
