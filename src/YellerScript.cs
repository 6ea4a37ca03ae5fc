/*
 * A stationary bully that faces its configured shot direction and, from NormalBehavior, fires a
 * projectile every TimeBetweenShots seconds. Each shot is spawned beside the bully, then cancelled
 * or launched depending on which tagged characters it overlaps and whether a projectile shield
 * exists in the level. OnYell is raised either way, and BullyAnimationController turns it into a
 * "yelled" trigger.
 */
using System;
using UnityEngine;

public class YellerScript : BullyScript
{

	public enum ShotDirection{LEFT, RIGHT};

	public float TimeBetweenShots;
	public float Range;
    public BullyProjectileScript ProjectilePrefab;
    public ShotDirection DirectionToShoot;
    public event Action OnYell = delegate {  };

    float CurrentTime { get; set; }
    BoxCollider2D BullyCollider { get; set; }

    protected override void Initialize()
    {
        // Starting at the full interval means the first shot comes one interval after spawning.
        CurrentTime = TimeBetweenShots;
        BullyCollider = gameObject.GetComponent<BoxCollider2D>();

        switch (DirectionToShoot)
        {
            // Setting OriginalDirection makes Wait keep the yeller facing the way it shoots.
            case ShotDirection.LEFT: OriginalDirection = -1.0f;
                break;
            case ShotDirection.RIGHT: OriginalDirection = 1.0f;
                break;
            default: OriginalDirection = 1.0f;
                break;
        }
    }

    protected override void NormalBehavior()
    {
        Wait();

        CurrentTime -= Time.deltaTime;
        if (CurrentTime <= 0)
        {
            ShootProjectile();
            // Resets to the full interval, dropping any overshoot. Example: an interval of 2 with
            // 0.5-second frames fires on every fourth frame.
            CurrentTime = TimeBetweenShots;
        }
    }

    void ShootProjectile()
    {
        // Determine what direction the projectile should be going
        float sign;
        switch (DirectionToShoot)
        {
            case ShotDirection.LEFT: sign = -1.0f;
                break;
            case ShotDirection.RIGHT: sign = 1.0f;
                break;
            default: sign = 1.0f;
                break;
        }

        // Example: a collider height of 2 at y scale 1 places the shot 0.5 above the bully's
        // position.
        float bullyHeight = BullyCollider.size.y * gameObject.transform.localScale.y;

            // The Vector3 from where the shot originated
        Vector3 bullyShotPosition = new Vector3(gameObject.transform.position.x,
            gameObject.transform.position.y + (bullyHeight / 4.0f),
            gameObject.transform.position.z);

        // Instantiate the projectile
        BullyProjectileScript projectile =
            (BullyProjectileScript)Instantiate(ProjectilePrefab, bullyShotPosition, Quaternion.identity);

            // Update the starting position such that it doesn't collide with the bully
        BoxCollider2D projectileCollider = (BoxCollider2D)projectile.GetComponent<Collider2D>();
        // This is half the scaled collider width, and it is halved again when applied, so the
        // shift is a quarter width: size 1 at scale 2 moves the shot 0.5.
        float width = projectileCollider.size.x * projectile.gameObject.transform.localScale.x / 2;

            // Add the vector from the bully to the bullet (in x direction)
        bullyShotPosition.x += sign * (width / 2.0f);

        // Update scale
        Vector3 scale = new Vector3(projectile.gameObject.transform.localScale.x,
            projectile.gameObject.transform.localScale.y,
            projectile.gameObject.transform.localScale.z);
        // Negates the prefab's x scale when shooting right and keeps it when shooting left.
        scale.x = -1 * scale.x * sign;
        projectile.gameObject.transform.localScale = scale;

        // Update position
        projectile.gameObject.transform.position = bullyShotPosition;

        // Set the reference to this 
        projectile.Source = this;

        // Tests overlaps at the final spawn spot; if several objects share the Boy or Girl tag,
        // the last one found is kept.
        Collider2D[] collisions = BasicCollisionsScript.CheckCollisionsInside (projectile.gameObject);
        GameObject boy = null;
        GameObject girl = null;

        foreach (Collider2D collision in collisions)
        {
            if (collision.CompareTag ("Boy"))
            {
                boy = collision.gameObject;
            }

            if (collision.CompareTag ("Girl"))
            {
                girl = collision.gameObject;
            }
        }

        bool shieldInLevel = GameObject.FindGameObjectWithTag("ProjectileShield") != null;
		// shield and both girl and boy seen as colliding
		if (girl != null && boy != null && shieldInLevel)
		{
			float boyDistance = Mathf.Abs (boy.transform.position.x - transform.position.x);
			float girlDistance = Mathf.Abs (girl.transform.position.x - transform.position.x);

			// A boy nearer to the yeller than the girl cancels the shot; equal distances launch
			// it.
			if (boyDistance < girlDistance)
			{
				Destroy(projectile.gameObject);
                OnYell.Invoke();
			}
			else 
			{
				projectile.Speed *= sign;
				projectile.Range = this.Range;

                OnYell.Invoke();
			}
		}
		else if (boy != null && shieldInLevel)
		{
			Destroy (projectile.gameObject);

            OnYell.Invoke();
		}
		else
		{
			// The prefab's speed takes the shot's sign, and Range is set only on launched shots.
			// The projectile's own Start later records this spawn point as the origin for its
			// range check.
			projectile.Speed *= sign;
			projectile.Range = this.Range;

            OnYell.Invoke();
		}
    }
}
