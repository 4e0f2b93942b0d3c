using UnityEngine;


/// <summary>
/// RequireComponent guarantees a Ball on this object, so the GetComponent in Awake finds it.
/// </summary>
[RequireComponent(typeof (Ball))]
public class BallUserControl : MonoBehaviour
{

    private Ball ball;                            // Reference to the ball controller.
    private Vector3 move;
    private Transform cam; // A reference to the main camera in the scenes transform
    private Vector3 camForward; // The current forward direction of the camera
    private bool jump;                                      // whether the jump button is currently pressed


    private void Awake()
    {
        // Set up the reference.
        ball = GetComponent<Ball>();

        // get the transform of the main camera
        if (Camera.main != null)
        {
            cam = Camera.main.transform;
        }
        else
        {
            Debug.LogWarning(
                "Warning: no main camera found. Ball needs a Camera tagged \"MainCamera\", for camera-relative controls.");
        }
    }


    private void Update()
    {
        // Get the axis and jump input.
        jump = CrossPlatformInput.GetButton("Jump");

        float h = CrossPlatformInput.GetAxis("Horizontal");
        float v = CrossPlatformInput.GetAxis("Vertical");

        // calculate move direction to pass to character
        if (cam != null)
        {
            // calculate camera relative direction to move:
            camForward = Vector3.Scale(cam.forward, new Vector3(1, 0, 1)).normalized;
            // Forward is flattened onto the ground plane first so camera pitch does not shrink
            // forward input. Normalizing makes diagonal input as fast as straight input.
            move = (v * camForward + h * cam.right).normalized;
        }
        else
        {
            // we use world-relative directions in the case of no main camera
            move = (v * Vector3.forward + h * Vector3.right).normalized;
        }
    }


    /// <summary>
    /// Input is sampled every frame in Update but applied on the physics step, so Move gets the
    /// latest sampled values.
    /// </summary>
    private void FixedUpdate()
    {
        // Call the Move function of the ball controller
        ball.Move(move, jump);
    }
}
