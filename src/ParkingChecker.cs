/*
 * Each frame while the car control is enabled, this measures the player's distance and heading
 * against TargetSpot. When the car is close, lined up facing either way and nearly stopped, it
 * calls GameManager.OnPark, which disables this component. In Practise difficulty it shows a
 * message instead, and the check keeps running. Checks are skipped while the fire object that
 * OnFail turns on is active.
 */
using UnityEngine;

public class ParkingChecker : ALRORIOSingleton<ParkingChecker>
{
    [Tooltip("Turn this on if you want to see the players angle and distance from the parking spot")]
    public bool debug;

    [Tooltip("This is the type of parking required, right now it is not implemented anymore but might be in the future")]
    public TypeOfParking CurrentParkingRequired;

    private float _angle;

    [Tooltip("This is the angle we are aiming for, if we are within this range then we are parked aslong as we are within distance also")]
    public float _angleThreshold;

    [Tooltip("This is the distance we want to achieve before we can park")]
    public float _distThreshold;

    [SerializeField, Tooltip("This is your current distance from the TargetSpot[S]")]
    private float _distance;

    protected override void Awake()
    {
        base.Awake();
        // These values replace whatever the inspector held.
        _distThreshold = 2.5f;
        _angleThreshold = 15f;
    }

    void Update()
    {
        if (ReferenceManager.I.carControl.enabled)
        {
            CheckParking();
        }
    }

    private void CheckParking()
    {
        if (ReferenceManager.I.playerHealth.fire.activeSelf)
            return;

        _angle = Vector3.Angle(TargetSpot.I.transform.forward,
            ReferenceManager.I.player.transform.forward);
        _distance =
            Vector3.Distance(ReferenceManager.I.player.transform.position,
                TargetSpot.I.transform.position);

        if (_distance < _distThreshold)
        {
            // Vector3.Angle returns 0 to 180, so both nose-in and reversed parking pass. For
            // example, 170 gives |170 - 180| = 10, which is under 15.
            if (_angle < _angleThreshold || Mathf.Abs(_angle - 180f) < _angleThreshold)
            {
                if (ReferenceManager.I.player.rigidbody.velocity.magnitude < 1f)
                {
                    if (P_Difficulty.I.SelectedDifficulty != P_Difficulty.Difficulty.Practise)
                    {
                        GameManager.I.OnPark();
                    }
                    else
                    {
                        // The label is rewritten every frame for as long as the car stays parked.
                        MinuteCounter.I.timerLabel.text = "You parked now try the real thing";
                    }
                }
            }
        }

        if (debug)
        {
            Debug.Log("Angle Is || " + _angle + " AngleThreshold Is || " + _angleThreshold + " Distance Is || " + _distance + " Distance Threshold Is || " + _distThreshold);
        }
    }

    public enum TypeOfParking
    {
        Reverse, Normal
    }
}
