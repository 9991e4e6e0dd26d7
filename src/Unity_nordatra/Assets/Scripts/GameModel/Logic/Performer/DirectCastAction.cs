/*
 * Action timed by its config: it sets isHand at handTime and breaks at totalTime.
 */
using UnityEngine;
using System;
public class DirectCastAction : PerformerAction
{
    public DirectCastAction() : base()
    {

    }

    public override void Update(float deltaTime)
    {
        if (!this.isFinish)
        {
            this.curTime += deltaTime;
            if (this.curTime >= this.configVo.handTime && !this.isHand)
            {
                this.isHand = true;
                // Returning here delays the totalTime check by one frame, e.g. with handTime 0.5
                // and totalTime 0.5 the action finishes on the next Update.
                return;
            }
            if (this.curTime >= this.configVo.totalTime)
            {
                Break();
            }
        }
    }
}
