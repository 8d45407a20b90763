/*
 * Orbit variant with unlimited yaw: a drag changes x with no clamp or ease-back, and only pitch
 * keeps the base limits. Each frame the smoothed yaw goes through GameSystem.mapRange from 0..360
 * to 0..1 and is passed to ViewTargetController. The podium spin and jumps are left out, though
 * rotateVelocity still builds up and decays.
 */
using UnityEngine;
using Holoville.HOTween;

public class cameraOrbitGarage_360 : cameraOrbitGarage 
{
    ViewTargetController viewController;
    
    /// <summary>
    /// Does the same setup as the base Start and also caches the ViewTargetController used in
    /// LateUpdate.
    /// </summary>
    void Start()
    {
        var angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
        initX = x;
        initY = y;
        initCLick();

        viewController = ViewTargetController.instance;
    }

    public override void LateUpdate()
    {
        if (target)
        {
            if (TouchInput.isTouchDown())
            {
                if (xTweener != null) clearXTweener();
                if (yTweener != null) clearYTweener();
                initCLick();
            }

            if (!started)
                return;

            if (TouchInput.touchCount > 0 && TouchInput.touchCount < 2)
            {
                if (!IsWrongZone(TouchInput.touches[0].position))
                {
                    Vector2 delta = TouchInput.touches[0].deltaPosition;

                    x += delta.x * xSpeed * 0.02f;
                    y -= delta.y * ySpeed * 0.02f;
                    rotateVelocity += delta.x * Time.deltaTime;

                    y = Mathf.Clamp(y, initY - yMinLimit / 2, initY + yMaxLimit * 2);
                }
            }
            else
            {
                if (yTweener == null)
                {
                    if (y < initY - yMinLimit)
                    {
                        yTweener = HOTween.To(this, 0.7f, new TweenParms().Prop("y", initY - yMinLimit).OnComplete(clearYTweener));
                    }
                    else if (y > initY + yMaxLimit)
                    {
                        yTweener = HOTween.To(this, 0.7f, new TweenParms().Prop("y", initY + yMaxLimit).OnComplete(clearYTweener));
                    }
                }
            }

            rotateVelocity *= 0.97f;

            xSmooth = Mathf.SmoothDamp(xSmooth, x, ref xVelocity, smoothTime);

            ySmooth = Mathf.SmoothDamp(ySmooth, y, ref yVelocity, smoothTime);

            var rotation = Quaternion.Euler(ySmooth, xSmooth, 0);

            // xSmooth is not wrapped here, so after long drags it can go above 360 or below 0.
            viewController.SetPosition( GameSystem.mapRange(0, 360, 0, 1, xSmooth) );

            posSmooth = target.position;

            transform.rotation = rotation;

            lastVelocity = rotateVelocity;

            transform.position = (rotation * new Vector3(0.0f, 0.0f, -distance)) + posSmooth;
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// Unlike the base version, yaw is read straight from eulerAngles (0..360) without DeltaAngle,
    /// and distance is not recomputed.
    /// </summary>
    protected override void initCLick()
    {
        var angles = transform.eulerAngles;
        x = angles.y;
        // Pitch is taken on the side of the starting pose, as in the base version.
        y = initY + Mathf.DeltaAngle(initY, angles.x);
        xSmooth = x;
        ySmooth = y;
        started = true;
    }
}
