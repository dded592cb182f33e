/*
 * Once a box-type object breaks, spawns the box-break effect at this object's position and plays
 * the box-break sound.
 */
using UnityEngine;

public class BarrelObj : BaseObj
{
    public override void OnBreak()
    {
        var effect = EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.BreakBoxEffect);
        effect.position = this.transform.position;
        SoundController.PlaySoundEffect(SoundController.Instance.BoxBreak);
    }
}
