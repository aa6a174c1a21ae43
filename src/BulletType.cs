using System;
using UnityEngine;
using static Player;

/// <summary>
/// The middle mouse button toggles between Bullet and Laser and passes the choice to PlayerShoot.
/// </summary>
public class BulletType : MonoBehaviour
{
    /// <summary>
    /// Starts at the enum's default value; an unknown value reaches the default case and never
    /// toggles.
    /// </summary>
    private BulletTypes bulletType;
    private PlayerShoot playerShoot;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        playerShoot = GetComponent<PlayerShoot>();
    }

    // Update is called once per frame
    void Update()
    {
        // Button 2 is the middle mouse button.
        if (Input.GetMouseButtonDown(2))
        {
            switch (bulletType)
            {
                case BulletTypes.Bullet:
                    bulletType = BulletTypes.Laser;
                    playerShoot.UpdateBulletType(bulletType);
                    break;
                case BulletTypes.Laser:
                    bulletType = BulletTypes.Bullet;
                    playerShoot.UpdateBulletType(bulletType);
                    break;
                default:
                    Debug.Log("Type not found");
                    break;
            }
        }
    }

    public BulletTypes GetBulletType()
    {
        return bulletType;
    }
}
