/*
 * Moves the first player with A and D, climbs ladders with W and jumps off platforms with Space. Q
 * shoves the second player away on a three-second cooldown. The shove takes away the other
 * player's control for a moment by writing its controlLoss fields, which that player's own Update
 * counts down. The sprite follows the GameManager's current vaccination count.
 */
using UnityEngine; 
using UnityEngine.SceneManagement; 
	 
	 
public class Player1:MonoBehaviour { 
	 
public Rigidbody2D rb; 
private GameManager gm; 
	 private Player2 p2; 
	 
public float hSpeed = 10.0f; 
public float vSpeed = 5.0f; 
	 
	public float jumpForce = 2.0f;
	public float pushForce = 30.0f;
	public float pushTimer = 0;
	public float maxPushTimer = 3.0f;
	 
public bool controlLoss = false; 
public float controlLossTimer = 0; 
	 
public int level = 0; 
	 
	public SpriteRenderer spriteRenderer;
	public Sprite defaultSprite;
	public Sprite l1Sprite;
	public Sprite l2Sprite;
	public Sprite l3Sprite;
	 
	 
private void Start() { 
rb = GetComponent<Rigidbody2D>(); 
	// Both lookups run once in Start, so the second player and the manager have to be in the scene
	// by then.
	p2 = GameObject.FindGameObjectWithTag("Player2").GetComponent<Player2>(); 
	gm = GameObject.Find("GameManager").GetComponent<GameManager>(); 
	 
	 } 
	 
	 
private void Update() { 
	if (Input.GetKey(KeyCode.A) && controlLoss == false) { 
rb.velocity = new Vector3(-hSpeed, rb.velocity.y, 0); 
} 
	 
	 
	if (Input.GetKey(KeyCode.D) && controlLoss == false) { 
rb.velocity = new Vector3(hSpeed, rb.velocity.y, 0); 
} 
	 
	if (Input.GetKey(KeyCode.Q) && controlLoss == false && pushTimer <= 0){ 
	// Points from this player to the other, so the other's new velocity pushes them away; a gap of
	// (3,4) normalizes to (0.6,0.8) and becomes (18,24).
	Vector2 direction = new Vector2(p2.transform.position.x - transform.position.x, p2.transform.position.y - transform.position.y);
	direction.Normalize(); 
	p2.rb.velocity = direction * pushForce;
	p2.controlLoss = true;
	p2.controlLossTimer = 0.2f;
	pushTimer = maxPushTimer;
	 
	} 
	 
	if (pushTimer > 0) { 
	pushTimer -= Time.deltaTime; 
	} 
	 
	 
 // Every input here checks controlLoss, so the pushed velocity is not overwritten while this runs;
 // control returns once the timer drops below zero.
 if (controlLossTimer > 0) { 
 controlLossTimer -= Time.deltaTime; 
if (controlLossTimer < 0) { 
controlLoss = false; 
} 
} 
	 
	 
	// Follows people vaccinated right now, not totalVacc; 0 shows the default sprite, above 3
	// leaves the sprite as is.
	level = gm.numOfVacc; 
	
	switch(level){
		case 0:
		spriteRenderer.sprite = defaultSprite;
		break;
		case 1:
		spriteRenderer.sprite = l1Sprite;
		break;
		case 2:
		spriteRenderer.sprite = l2Sprite;
		break;
		case 3:
		spriteRenderer.sprite = l3Sprite;
		break;
		}
	
} 
 
	 
	 
	private void OnTriggerStay2D(Collider2D collision){ 
		 
		if (collision.gameObject.tag == "Ladder") { 
		 	if (Input.GetKey(KeyCode.W) && controlLoss == false) { 
rb.velocity = new Vector3(rb.velocity.x, vSpeed, 0); 
} 
			 
			 
		 } 
		 
	} 
	 
	 
	 
	private void OnCollisionStay2D(Collision2D collision){ 
		 
		if (collision.gameObject.tag == "Platform") { 
		 	// A jump is allowed only while standing higher than the platform's pivot, not when
		 	// touching it from below.
		 	if (transform.position.y - collision.transform.position.y > 0) {
			 	if (Input.GetKey(KeyCode.Space) && controlLoss == false) {
				  
				 rb.velocity = new Vector2(rb.velocity.x, jumpForce);
				 
                }
			}
		 } 
		 
	} 
	 
	 
	} 
