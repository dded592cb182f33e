/*
 * BaseObj.OnHit calls this once per break: it spawns the break effect at the box's position and
 * plays the break sound.
 */
using UnityEngine;

public class BoxObj : BaseObj
{
    public override void OnBreak()
    {
        var effect = EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.BreakBoxEffect);
        effect.transform.position = this.transform.position;
        SoundController.PlaySoundEffect(SoundController.Instance.BoxBreak);
    }
}
