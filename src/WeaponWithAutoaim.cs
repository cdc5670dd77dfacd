/*
 * Aims and fires projectiles at targets on screen. GetClosestMonster and GetClosestBossBody scan
 * the camera's view, drop targets behind the way the hero faces, linecast for line of sight, and
 * pick by vertical distance. GetAim tries monsters first, then boss bodies, then the hero's empty
 * target. LateUpdate fires one shot each time Attack accepts a fresh press, giving the aim and the
 * rolled damage to the projectile's Explosive component.
 */
using UnityEngine;

[System.Serializable]
public class WeaponWithAutoaim : Weapon2 {


    public Monster lastClosestMonster;

    public SpriteRenderer redArrow;

    /// <summary>
    /// Needs an Explosive component; a clone of it is made at sparksPoint for each shot.
    /// </summary>
    public GameObject projectilePrefab;





    public override Monster GetClosestMonster(Vector3 projectileSpawnPoint, bool requireLineOfSight) {
        // No target is returned while the hero has a cutscene controller.
        if (hero.cutsceneController) {
            return null;
        }

        // The screen's world corners bound the search, so off-screen monsters are never chosen;
        // only layer 8 is searched.
        Vector3 bottomLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
        Vector3 topRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        Collider2D[] hitMonsters = Physics2D.OverlapAreaAll(new Vector2(bottomLeft.x, bottomLeft.y), new Vector2(topRight.x, topRight.y), 1 << 8);
        float closestDistance = 0;
        Monster closestMonster = null;
        bool closestMonsterIsInLineOfSight = false;
        foreach (Collider2D monsterInRange in hitMonsters) {
            Monster monster = (Monster)monsterInRange.gameObject.GetComponent(typeof(Monster));
            if (monster) {
                // Only targets on the side the hero faces count; a monster at exactly the hero's x
                // counts as ahead when facing right and as behind when facing left.
                if (hero.transform.localScale.x >= 0 && monster.transform.position.x < hero.transform.position.x) {
                    continue;
                }
                else if (hero.transform.localScale.x < 0 && monster.transform.position.x >= hero.transform.position.x) {
                    continue;
                }

                RaycastHit2D hit = new RaycastHit2D();
                // Anything on layer 0 between the spawn point and the monster's position blocks
                // line of sight.
                hit = Physics2D.Linecast(new Vector2(projectileSpawnPoint.x, projectileSpawnPoint.y), new Vector2(monster.transform.position.x, monster.transform.position.y), 1 << 0);
                if (requireLineOfSight && hit) {
                    continue;
                }

                // Only vertical distance is measured, so a monster 10 units ahead at the hero's
                // height beats one 1 unit ahead but 2 units higher.
                float distance = Mathf.Abs(hero.transform.position.y - monster.transform.position.y);
                // The first candidate is taken as a start. A target in sight then beats one out of
                // sight at any distance, and between two targets with the same sight the smaller
                // vertical distance wins, with ties keeping the earlier one. With
                // requireLineOfSight, blocked targets were already skipped.
                if (!closestMonster || (distance < closestDistance && (!hit || !closestMonsterIsInLineOfSight)) || (!requireLineOfSight && !hit && !closestMonsterIsInLineOfSight)) {
                    closestDistance = distance;
                    closestMonster = monster;
                    closestMonsterIsInLineOfSight = hit ? false : true;
                }
            }
        }

        return closestMonster;
    }

    public override BossBody GetClosestBossBody(Vector3 projectileSpawnPoint, bool requireLineOfSight) {
        if (hero.cutsceneController) {
            return null;
        }

        Vector3 bottomLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
        Vector3 topRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        // Same search and choice as GetClosestMonster, over layer 30 boss bodies.
        Collider2D[] hitBodies = Physics2D.OverlapAreaAll(new Vector2(bottomLeft.x, bottomLeft.y), new Vector2(topRight.x, topRight.y), 1 << 30);
        float closestDistance = 0;
        BossBody closestBody = null;
        bool closestBodyIsInLineOfSight = false;
        foreach (Collider2D bossBodyInRange in hitBodies) {
            BossBody body = (BossBody)bossBodyInRange.gameObject.GetComponent(typeof(BossBody));
            if (body) {
                if (hero.transform.localScale.x >= 0 && body.transform.position.x < hero.transform.position.x) {
                    continue;
                }
                else if (hero.transform.localScale.x < 0 && body.transform.position.x >= hero.transform.position.x) {
                    continue;
                }

                RaycastHit2D hit = new RaycastHit2D();
                hit = Physics2D.Linecast(new Vector2(projectileSpawnPoint.x, projectileSpawnPoint.y), new Vector2(body.transform.position.x, body.transform.position.y), 1 << 0);
                if (requireLineOfSight && hit) {
                    continue;
                }

                float distance = Mathf.Abs(hero.transform.position.y - body.transform.position.y);
                if (!closestBody || (distance < closestDistance && (!hit || !closestBodyIsInLineOfSight)) || (!requireLineOfSight && !hit && !closestBodyIsInLineOfSight)) {
                    closestDistance = distance;
                    closestBody = body;
                    closestBodyIsInLineOfSight = hit ? false : true;
                }
            }
        }

        // A Hydra body is replaced by the BossBody on its Hydra's head, so the head becomes the
        // target.
        if (closestBody) {
            HydraBody hydraBody = (HydraBody)closestBody.GetComponent(typeof(HydraBody));
            if (hydraBody) {
                closestBody = (BossBody)((Hydra)hydraBody.boss.GetComponent(typeof(Hydra))).head.GetComponent(typeof(BossBody));
            }
        }

        return closestBody;
    }

    // Where a shot aims from the weapon's point: the closest monster in front, else the closest boss body, else the hero's empty target ahead.
    public virtual Vector3 GetAim() {
        // Line of sight is not required, so a blocked target is still chosen when no clear one
        // exists; any monster outranks every boss body.
        Monster monster = GetClosestMonster(sparksPoint.transform.position, false);
        if (monster) {
            return monster.transform.position;
        }
        BossBody bossBody = GetClosestBossBody(sparksPoint.transform.position, false);
        return bossBody ? bossBody.transform.position : hero.baseballGrenadeEmptyTarget.transform.position;
    }

    // The Rocket Launcher and the Grenades: Attack sends a rocket or a grenade at the aim, where it blows up (Explosive).
    public override void LateUpdate() {
        // Attack in press mode applies the pause, input and rate checks and resets the per-swing
        // state; each accepted press fires one projectile.
        if (Attack(hero, false)) {
            GameObject projectile = (GameObject)Instantiate(projectilePrefab, sparksPoint.transform.position, Quaternion.identity);
            // Makes the clone active even when the prefab is stored inactive.
            projectile.SetActive(true);
            bool isCrit;
            ((Explosive)projectile.GetComponent(typeof(Explosive))).Launch(hero, this, GetAim(), RollDamage(hero, out isCrit));
        }
    }
}
