/*
 * Gangster enemy built on RoleImp. Start registers the animation names for its GType between
 * StartRole and AnimAddOk, and Update runs UpdateRole each frame unless the game is paused. The
 * Play*Ai overrides form a state machine. Idle goes to Fighting when the player is visible and to
 * Hide at a random hide point otherwise. Hide and ReadyFight lead to Fighting, and Fighting falls
 * back to FindingPlayer when sight is lost. An empty clip enters Reload until ReloadComplete,
 * which GangsterQAnim sends when a reload clip stops. Killed applies damage and reports hits,
 * kills, headshots and coins to the current mode's manager.
 */
using UnityEngine;
using System;

public class GangsterQ : RoleImp
{
    public ParticleSystem fireEffectParticleSystem;
    /// <summary>
    /// Set through SetGType before Start, which picks the animation set from it; values without a
    /// case use the AK47 set.
    /// </summary>
    protected GType gtType;
    public Vector3 target;

    /// <summary>
    /// Rounds left in the clip: ShootGun removes one per shot and ReloadComplete resets it to 30.
    /// </summary>
    protected float bulletsPerClip = 30;
    
    public GangsterQ() { }

    void Start()
    {
        // StartRole comes first and AnimAddOk last, with every name of the chosen set added in
        // between.
        StartRole();

        switch (gtType)
        {
            case GType.GTAK47:
                AddAnimsAK47();
                break;
            case GType.GTM4:
                AddAnimsM4();
                break;
            case GType.GTSNIPER:
                AddAnimsSniper();
                break;
            case GType.GTKNIFE:
                AddAnimsKnife();
                break;
            default:
                AddAnimsAK47();
                break;
        }

        AnimAddOk();
    }

    /// <summary>
    /// The knife set has no ReloadAnim and no crouch names.
    /// </summary>
    void AddAnimsKnife()
    {
        AddAnimName(RoleAnim.IdleAnim, "idle_d");
        AddAnimName(RoleAnim.DieAnim, "death1");
        AddAnimName(RoleAnim.DieAnim, "death2");
        AddAnimName(RoleAnim.DieAnim, "death3");
        AddAnimName(RoleAnim.DieAnim, "death4");
        AddAnimName(RoleAnim.RunAnim, "run_d");
        AddAnimName(RoleAnim.WalkAnim, "walk_d");

        AddAnimName(RoleAnim.ShootAnim, "shoot_d");
        AddAnimName(RoleAnim.ShootAnim, "shoot2_d");
        AddAnimName(RoleAnim.ShootAnim, "walk_shoot_d");
        AddAnimName(RoleAnim.ShootAnim, "run_shoot_d");
    }

    void AddAnimsM4()
    {
        AddAnimName(RoleAnim.DieAnim, "death1");
        AddAnimName(RoleAnim.DieAnim, "death2");
        AddAnimName(RoleAnim.DieAnim, "death3");
        AddAnimName(RoleAnim.DieAnim, "death4");
        AddAnimName(RoleAnim.IdleAnim, "idle_m4");
        AddAnimName(RoleAnim.IdleAnim, "crouch_idle_m4");

        AddAnimName(RoleAnim.RunAnim, "run_m4");
        AddAnimName(RoleAnim.WalkAnim, "walk_m4");
        AddAnimName(RoleAnim.ReloadAnim, "run_reload_m4");
        AddAnimName(RoleAnim.ReloadAnim, "crouch_reload_m4");
        AddAnimName(RoleAnim.ReloadAnim, "stand_reload_m4");
        AddAnimName(RoleAnim.ShootAnim, "shoot_m4");
        AddAnimName(RoleAnim.ShootAnim, "walk_shoot_m4");
        AddAnimName(RoleAnim.ShootAnim, "run_shoot_m4");
        AddAnimName(RoleAnim.ShootAnim, "crouch_shoot_m4");
    }

    void AddAnimsAK47()
    {
        AddAnimName(RoleAnim.DieAnim, "death1");
        AddAnimName(RoleAnim.DieAnim, "death2");
        AddAnimName(RoleAnim.DieAnim, "death3");
        AddAnimName(RoleAnim.DieAnim, "death4");
        AddAnimName(RoleAnim.IdleAnim, "idle");
        AddAnimName(RoleAnim.IdleAnim, "crouch_idle");
        
        AddAnimName(RoleAnim.RunAnim, "run");
        AddAnimName(RoleAnim.WalkAnim, "walk");
        AddAnimName(RoleAnim.ReloadAnim, "run_reload");
        AddAnimName(RoleAnim.ReloadAnim, "crouch_reload");
        AddAnimName(RoleAnim.ReloadAnim, "stand_reload");
        AddAnimName(RoleAnim.ShootAnim, "shoot");
        AddAnimName(RoleAnim.ShootAnim, "walk_shoot");
        AddAnimName(RoleAnim.ShootAnim, "run_shoot");
        AddAnimName(RoleAnim.ShootAnim, "crouch_shoot");
    }

    /// <summary>
    /// The sniper set has only standing and crouching shots, with no walk or run shots.
    /// </summary>
    void AddAnimsSniper()
    {
        AddAnimName(RoleAnim.DieAnim, "death1");
        AddAnimName(RoleAnim.DieAnim, "death2");
        AddAnimName(RoleAnim.DieAnim, "death3");
        AddAnimName(RoleAnim.DieAnim, "death4");
        AddAnimName(RoleAnim.IdleAnim, "idle_j");
        AddAnimName(RoleAnim.IdleAnim, "crouch_idle_j");

        AddAnimName(RoleAnim.RunAnim, "run_j");
        AddAnimName(RoleAnim.WalkAnim, "walk_j");
        AddAnimName(RoleAnim.ReloadAnim, "run_reload_j");
        AddAnimName(RoleAnim.ReloadAnim, "crouch_reload_j");
        AddAnimName(RoleAnim.ReloadAnim, "stand_reload_j");
        AddAnimName(RoleAnim.ShootAnim, "shoot_j");
        AddAnimName(RoleAnim.ShootAnim, "crouch_shoot_j");
    }

    void Update()
    {
        // While paused nothing here runs, including UpdateRole and the game-over check.
        if (GameData.gameState == GameState.QPAUSE)
            return;

        UpdateRole();

        if (roleState != RoleState.Die)
        {
            // angularSpeed is 0 while Fighting, so man does not turn itself, and 360 in the other
            // living states.
            if (roleState == RoleState.Fighting)
            {
                man.angularSpeed = 0;
            }
            else
            {
                man.angularSpeed = 360;
            }
        }

        // Once Player.bGameOver is set, a living gangster is moved into RandomWalk. Excluding
        // RandomWalk keeps this from firing again every frame.
        if (Player.bGameOver && roleState != RoleState.Die && roleState != RoleState.RandomWalk)
        {
           
            ChangeRoleState(RoleState.RandomWalk);
        }
    }

    protected override void PlayIdleAi()
    {
        // Each AI step waits until curAnim has been set.
        if (curAnim == null) return;

        // Idle is left at once: seeing the player starts Fighting, and otherwise the gangster
        // heads for a random hide point.
        if (CanSeeTarget(towardPlayer))
        {
            ChangeRoleState(RoleState.Fighting);
            RandomDestination();
        }
        else
        {
            ChangeRoleState(RoleState.Hide);
            destination = hidePoints[UnityEngine.Random.Range(0, hidePoints.Length)].transform.position;
        }
    }

    protected override void PlayHideAi()
    {
        if (curAnim == null) return;

        man.SetDestination(destination);
        // Reaching the hide point leads to ReadyFight, which stands still until the player is
        // seen.
        if (Distance2Pos(transform.position, man.destination) <= REACHTARGETDISTANCE)
        {
            ChangeRoleState(RoleState.ReadyFight);
        }

        // A positive dot product means the player is ahead of the facing direction: straight ahead
        // gives a positive value, and directly behind a negative one.
        if (NoObstacle())
        {
            Vector3 fwd = transform.TransformDirection(Vector3.forward);
            Vector3 toOther = towardPlayer.position - transform.position;
            if (Vector3.Dot(fwd, toOther) > 0)
            {
                ChangeRoleState(RoleState.Fighting);
                RandomDestination();
            }
        }
    }

    protected override void PlayFightingAi()
    {
        if (curAnim == null) return;
        
        // While a run or walk animation is set it moves to destination. On arrival it stops, takes
        // a random name from walkRunStopShootAnimArrayList and picks the next destination.
        if (curAnim != null && (curAnim.StartsWith("run") || curAnim.StartsWith("walk")))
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
            // Any other animation makes it stand for a random 5.5 to 10.5 seconds, with startTime
            // 0 meaning the wait has not begun; after that curAnim is cleared.
            man.Stop();
            if(startTime == 0)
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

        // Losing sight of the player switches to FindingPlayer, and shots happen only when
        // TowardTarget holds.
        if (!CanSeeTarget(towardPlayer))
        {
            ChangeRoleState(RoleState.FindingPlayer);
        }
        else if (TowardTarget(towardPlayer))
        {
            ShootGun();
        }
    }

    virtual protected void ShootGun()
    {
        // The first call only stamps the time, so the first shot comes one attackTimeInterval
        // later: an interval of 0.5 and a first call at 10.0 give shots from 10.5 on.
        if (beginAttackTime == 0)
        {
            beginAttackTime = Time.time;
        }
        if(Time.time - beginAttackTime >= attackTimeInterval)
        {
            fireEffectParticleSystem.Play();

            // Each shot hits with chance hitPlayRandom, and ApplyDamage is sent without requiring
            // a receiver.
            if (UnityEngine.Random.value <= hitPlayRandom)
            {
                if (playerObj)
                    playerObj.SendMessage("ApplyDamage", attackforce, SendMessageOptions.DontRequireReceiver);
            }

            bulletsPerClip--;
            beginAttackTime = Time.time;

            if (gtType == GType.GTAK47)
            {
                SendMessage("AK47ShootSound");
            }
            else if (gtType == GType.GTM4)
            {
                SendMessage("M4a1ShootSound");
            }
         
        }

        // With 30 rounds, the 30th shot brings the count to 0 and this switches to Reload in the
        // same call. Zeroing beginAttackTime makes the first shot after reloading wait a full
        // interval again.
        if(bulletsPerClip <= 0)
        {
            ChangeRoleState(RoleState.Reload);

            beginAttackTime = 0;

            if (gtType == GType.GTAK47)
            {
                SendMessage("AK47ClipSound");
            }
            else if (gtType == GType.GTM4)
            {
                SendMessage("M4a1ClipSound");
            }
        }
    }
    
    protected override void PlayReadyFightAi()
    {
        if (curAnim == null) return;

        man.Stop();
        if (CanSeeTarget(towardPlayer))
        {
            ChangeRoleState(RoleState.Fighting);
        }
    }

    /// <summary>
    /// Roams from one random destination to the next and returns to Fighting when the player is
    /// seen. While bGameOver holds, Update puts a living gangster back into RandomWalk.
    /// </summary>
    protected override void PlayRandomWalkAi()
    {
        man.SetDestination(destination);
        if (REACHTARGETDISTANCE >= Distance2Pos(transform.position, man.destination))
        {
            RandomDestination();
        }

        if (CanSeeTarget(towardPlayer))
        {
            ChangeRoleState(RoleState.Fighting);
        }
    }

    protected override void PlayFindingPlayerAi()
    {
        if (curAnim == null) return;

        // Each search leg lasts a random 3 to 5 seconds; when it times out findingPlayerCount
        // rises and a new destination is drawn.
        if (startTime == 0)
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

        // After three timed-out legs it stops wandering and walks to playerObj. Seeing the player
        // resets the count to 0 and returns to Fighting.
        if (findingPlayerCount < 3)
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

        if (CanSeeTarget(towardPlayer))
        {
            Debug.Log("CanSeePlayer");
            findingPlayerCount = 0;
            ChangeRoleState(RoleState.Fighting);
            RandomDestination();
        }
    }

    public void ReloadComplete()
    {
        // A dead gangster ignores a late ReloadComplete; otherwise the clip is refilled and
        // Fighting resumes.
        if (roleState != RoleState.Die)
        {
            bulletsPerClip = 30;
            ChangeRoleState(RoleState.Fighting);
        }
    }

    public void SetGType(GType gType)
    {
        gtType = gType;
    }

    protected override void Killed(bool bHitHead)
    {
        // Results go to the manager of the current mode: EliteQModeManager in Elite mode and
        // GangsterQModeManager in all others.
        if (GameData.curMode == GameMode.EliteMode)
        {
            KilledEliteMode(bHitHead);
        }
        else
        {
            KilledNoEliteMode(bHitHead);            
        }
    }

    private void KilledEliteMode(bool bHitHead)
    {
        Debug.Log(defense);

        if (bHitHead)
        {
            // Damage is the selected gun's attack power times defense, doubled for a headshot.
            // Power 40 and defense 0.5 give 20 on the body and 40 on the head, so blood 100 drops
            // to 60 after one headshot.
            blood -= 2 * GameData.gunsAttackPower[GameData.curSelectedGun] * defense;
        }
        else
        {
            blood -= GameData.gunsAttackPower[GameData.curSelectedGun] * defense;
        }

        if (blood > 0)
        {
            // The bar value is blood / 100, so 60 is shown as 0.6.
            Messenger<float>.Broadcast("showEnemyBlood", (float)(0.01 * blood));

            Messenger.Broadcast("PlayHit");

            return;
        }

        blood = 0;
        if (bHitHead)
        {
            // A headshot kill pays 1.5 times, truncated: 15 coins becomes 22.
            rewardCoins = (int)(rewardCoins * 1.5f);

            Messenger.Broadcast("ShowHeadShot");
            EliteQModeManager.headshots++;
            Messenger.Broadcast("PlayNiceSound");
        }
        Messenger<float>.Broadcast("showEnemyBlood", 0);

        // From here the gangster counts as killed: it is retagged, stopped and rewarded, man is
        // destroyed, and it switches to Die before CheckQAndC is broadcast.
        gameObject.tag = "GangstersDeath";

        man.Stop();

        EliteQModeManager.totalRewardCoins += rewardCoins;

        if (man)
        {
            Destroy(man);
            man = null;
        }

        Messenger.Broadcast("PlayGDie");

        EliteQModeManager.killedCount++;
        ChangeRoleState(RoleState.Die);

        Messenger.Broadcast("CheckQAndC");
    }

    /// <summary>
    /// Same steps as KilledEliteMode, but reporting to GangsterQModeManager and broadcasting
    /// CheckQGangsters at the end.
    /// </summary>
    private void KilledNoEliteMode(bool bHitHead)
    {
        if (bHitHead)
        {
            blood -= 2*GameData.gunsAttackPower[GameData.curSelectedGun] * defense;
        }
        else
        {
            blood -= GameData.gunsAttackPower[GameData.curSelectedGun] * defense;
        }

        if (blood > 0)
        {
            Messenger<float>.Broadcast("showEnemyBlood", (float)(0.01 * blood));

            Messenger.Broadcast("PlayHit");

            return;
        }

        blood = 0;
        if (bHitHead)
        {
            rewardCoins = (int)(rewardCoins * 1.5f);            

            Messenger.Broadcast("ShowHeadShot");
            GangsterQModeManager.headshots++;
            Messenger.Broadcast("PlayNiceSound");
        }
        Messenger<float>.Broadcast("showEnemyBlood", 0);

        gameObject.tag = "GangstersDeath";

        man.Stop();

        GangsterQModeManager.totalRewardCoins += rewardCoins;

        if (man)
        {
            Destroy(man);
            man = null;
        }

        Messenger.Broadcast("PlayGDie");

        GangsterQModeManager.killedCount++;
        ChangeRoleState(RoleState.Die);

        Messenger.Broadcast("CheckQGangsters");
    }
}
