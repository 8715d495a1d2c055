using UnityEngine; 
using UnityEngine.SceneManagement; 
	 
	 
public class Player2:MonoBehaviour { 
	 
public Rigidbody2D rb; 
private GameManager gm; 
	Player1 p1; 
	 
public float hSpeed = 10.0f; 
public float vSpeed = 5.0f; 
	 
	public float jumpForce = 2.0f;
	public float pullForce = 30.0f;
	public float pullTimer = 0;
	public float maxPullTimer = 3.0f;
	 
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
	 
// Looked up once in Start, so the first player and the manager have to exist in the scene before
// this runs.
p1 = GameObject.FindGameObjectWithTag("Player1").GetComponent<Player1>(); 
	gm = GameObject.Find("GameManager").GetComponent<GameManager>(); 
	 
	 } 
	 
	 
private void Update() { 
	if (Input.GetKey(KeyCode.J) && controlLoss == false) { 
rb.velocity = new Vector3(-hSpeed, rb.velocity.y, 0); 
} 
	 
	 
	if (Input.GetKey(KeyCode.L) && controlLoss == false) { 
rb.velocity = new Vector3(hSpeed, rb.velocity.y, 0); 
} 
	 
	if (Input.GetKey(KeyCode.U) && controlLoss == false && pullTimer <= 0){ 
	// Direction runs from this player to the other, and negating it sends the other back toward
	// this one; a gap of (-6,8) normalizes to (-0.6,0.8) and the velocity becomes (18,-24).
	Vector2 direction = new Vector2(p1.transform.position.x - transform.position.x, p1.transform.position.y - transform.position.y);
	direction.Normalize(); 
	p1.rb.velocity = -direction * pullForce;
	p1.controlLoss = true;
	p1.controlLossTimer = 0.2f;
	pullTimer = maxPullTimer;
	 
	} 
	 
	if (pullTimer > 0) { 
	pullTimer -= Time.deltaTime; 
	} 
	 
	 
 // While this counts down, movement, pull, ladder and jump input are all blocked, so the pulled
 // velocity holds; control returns once the timer goes below zero.
 if (controlLossTimer > 0) { 
 controlLossTimer -= Time.deltaTime; 
if (controlLossTimer < 0) { 
controlLoss = false; 
} 
} 
	 
	 
	// Follows people infected right now, not totalInf; 0 shows the default sprite, above 3 leaves
	// the sprite as is.
	level = gm.numOfInf; 
 	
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
		 	if (Input.GetKey(KeyCode.I) && controlLoss == false) { 
rb.velocity = new Vector3(rb.velocity.x, vSpeed, 0); 
} 
			 
			 
		 } 
		 
	} 
	 
	 
	 
	private void OnCollisionStay2D(Collision2D collision){ 
		 
		if (collision.gameObject.tag == "Platform") { 
		 	// Jumping needs this player's position above the platform's pivot, so touching a
		 	// platform from underneath does not count.
		 	if (transform.position.y - collision.transform.position.y > 0) {
			 	if (Input.GetKey(KeyCode.RightShift) && controlLoss == false) {
				  
				 rb.velocity = new Vector2(rb.velocity.x, jumpForce);
				 
                }
			}
		 } 
		 
	} 
	 
	 
	} 
