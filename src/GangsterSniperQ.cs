/*
 * Sniper firing step: after each attack interval it fires, may damage the player, spends a round
 * and asks sibling components for sounds; an empty clip switches the role to Reload.
 */
using UnityEngine;

public class GangsterSniperQ : GangsterQ {
    //射击方法
    protected override void ShootGun()
    {
        //判断攻击时间是否到了，射击
        if (Time.time - beginAttackTime >= attackTimeInterval) {
            //枪口闪烁效果
            fireEffectParticleSystem.Play();
            //命中处理
            if (Random.value <= hitPlayRandom) {
                //判断玩家对象是否已存在
                if (RoleImp.playerObj) {
                    RoleImp.playerObj.SendMessage("ApplyDamage", attackforce, SendMessageOptions.DontRequireReceiver);
                }
            }
            //记录射击的时间
            bulletsPerClip--;
            beginAttackTime = Time.time;
            //开枪声音
            SendMessage("JujiShootSound");
        }
        //换子弹
        if (bulletsPerClip <= 0) {
            //交换至换子弹状态
            ChangeRoleState(RoleState.Reload);
            // Zeroing the timer lets the first shot after reloading pass the interval check as
            // soon as Time.time exceeds attackTimeInterval.
            beginAttackTime = 0f;
            //换子弹声音
            SendMessage("JujiClipSound");
        }
    }
}
