/*
 * Knife variant of the GangsterQ enemy that overrides fighting, searching and attacking. It
 * decides by distance (NearTarget) rather than line of sight when to leave Fighting, and its
 * attack is a timed melee roll with no clip or reload.
 */
using UnityEngine;
using System;

public class GangsterKnifeQ : GangsterQ
{
    public GangsterKnifeQ() { }

    /// <summary>
    /// Fighting alternates moves to random destinations with pauses of 5.5 to 10.5 seconds. When
    /// the player is not near it starts searching, and it attacks only while TowardTarget holds.
    /// </summary>
    protected override void PlayFightingAi()
    {
        if (curAnim == null) return;

        if (curAnim != null && ( curAnim.StartsWith("run") || curAnim.StartsWith("walk")))
        {
            man.SetDestination(destination);
            if (Distance2Pos(transform.position, man.destination) <= REACHTARGETDISTANCE)
            {
                man.Stop();

                startTime = 0;
                curAnim = (string)walkRunStopShootAnimArrayList[UnityEngine.Random.Range(0, walkRunStopShootAnimArrayList.Count)];

                RandomDestination();
            }
        }
        else
        {
            man.Stop();
            // startTime 0 marks a pause not yet started; the first still frame stamps it and draws
            // the pause length.
            if(startTime == 0f)
            {
                startTime = Time.time;
                TIMELONG = UnityEngine.Random.Range(5.5f, 10.5f);
            }
            if (Time.time - startTime >= TIMELONG)
            {
                curAnim = null;
                startTime = 0;
            }
        }

        if (!NearTarget(towardPlayer))
        {
            Debug.Log(Distance2Pos(transform.position, towardPlayer.position));
            Debug.Log("NotNearPlayer");
            ChangeRoleState(RoleState.FindingPlayer);
        }
        else if (TowardTarget(towardPlayer))
        {
            ShootGun();
        }
    }

    protected override void PlayFindingPlayerAi()
    {
        if (curAnim == null) return;

        if(startTime == 0f)
        {
            startTime = Time.time;
            TIMELONG = UnityEngine.Random.Range(3.0f, 5.0f);
        }

        if (Time.time - startTime >= TIMELONG)
        {
            startTime = 0;
            findingPlayerCount++;
            curAnim = null;

            RandomDestination();
        }

        // It wanders while fewer than three 3-to-5-second legs have timed out and the player is
        // not visible. Otherwise it walks straight to playerObj.
        if (findingPlayerCount < 3 && !CanSeeTarget(towardPlayer))
        {
            man.SetDestination(destination);
            if (Distance2Pos(transform.position, man.destination) <= REACHTARGETDISTANCE)
            {
                man.Stop();
                curAnim = null;

                RandomDestination();
            }
        }
        else
        {
            man.SetDestination(playerObj.position);
        }

        if (NearTarget(towardPlayer))
        {
            findingPlayerCount = 0;
            ChangeRoleState(RoleState.Fighting);
            RandomDestination();
        }
    }

    protected override void ShootGun()
    {
        // Each elapsed attackTimeInterval rolls hitPlayRandom for damage and sends KnifeShoot, hit
        // or miss.
        if (Time.time - beginAttackTime >= attackTimeInterval)
        {
            if (UnityEngine.Random.value <= hitPlayRandom)
            {
                if (playerObj)
                    playerObj.SendMessage("ApplyDamage", attackforce, SendMessageOptions.DontRequireReceiver);
            }

            beginAttackTime = Time.time;

            SendMessage("KnifeShoot");

        }
    }
}
