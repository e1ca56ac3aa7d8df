/*
 * Reads the on-screen aim joystick each frame while the hero is alive and passes the result to
 * PlayerControlScript. Start finds the hero, the joystick object with its Stick and Base children,
 * and the player script by name and tag, then makes one initial read. CommonMovementMethod turns
 * the input into world space using the parent transform. It then has the player rotate its top
 * using the stick and base positions, and show its red light when any component is nonzero.
 */
using UnityEngine;



public class JoystickAimInputController : MonoBehaviour
{

	private CNAbstractController MovementJoystick;
	private Transform _mainCameraTransform;

	private Transform _transformCache;
	private Transform _playerTransform;
	private PlayerControlScript player;
	private GameObject MovementJoystickAnim;
	private GameObject stick;
	private GameObject stickbase;
	private Civilian Hero;
	
	void Start()
	{
		Hero = GameObject.FindGameObjectWithTag("Hero").GetComponent<Civilian>();
		MovementJoystick = GameObject.Find("CNJoystickMovementAim").GetComponent<CNAbstractController>();
		
		MovementJoystickAnim = GameObject.Find("CNJoystickMovementAim");
		
		stick = MovementJoystickAnim.transform.FindChild("Stick").gameObject;
		stickbase = MovementJoystickAnim.transform.FindChild("Base").gameObject;
		
		_transformCache = GetComponent < Transform > ();
		_playerTransform = _transformCache.FindChild("Cocoon");
		player = GameObject.FindGameObjectWithTag("PlayerScript").GetComponent<PlayerControlScript>();
		joystickMovement();
	}

	void Update(){
		
		if(Hero.isAlive){
		 	joystickMovement();
		}
	}


	
	public void joystickMovement ()
	{

		// Axes map to X and Y with Z left at zero; MoveWithEvent instead puts the second axis into
		// Z.
		Vector3 movement = new Vector3(MovementJoystick.GetAxis("Horizontal"), MovementJoystick.GetAxis("Vertical"), 0.0f);
		
			CommonMovementMethod(movement);
		
	}

	private void MoveWithEvent(Vector3 inputMovement) {
		
		Vector3 joystickDir = new Vector3(inputMovement.x, 0.0f, inputMovement.y);
		CommonMovementMethod(joystickDir);
		
	}

	private void CommonMovementMethod(Vector3 movement){
		
		// Requires a parent; rotating the parent rotates the direction passed on.
		movement = transform.parent.transform.TransformDirection(movement);
		
		if(movement.x >0 || movement.x <0 || movement.y >0 || movement.y<0){
			
			// Rotation is driven by the stick and base world positions, with only movement.x taken
			// from the input; a resting stick, giving (0,0), skips both calls.
			player.setTopRotation(stick.GetComponent<Transform>().position,stickbase.GetComponent<Transform>().position,movement.x);
		}
		
		if(movement.x != 0 || movement.y != 0){
			player.showRedLight();
		}
		
	}

}
