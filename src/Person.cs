/*
 * Marks a person vaccinated or infected when a player's trigger touches it and adds to the
 * manager's running totals. After five seconds it returns the person to neutral, and further
 * touches are ignored until then.
 */
using UnityEngine; 
using UnityEngine.SceneManagement; 
	 
	 
public class Person:MonoBehaviour { 
	 
public SpriteRenderer spriteRenderer; 
	public Sprite neuSprite;
	public Sprite infSprite;
	public Sprite vaccSprite;
	public GameManager gm;
	
	public bool infected = false; 
	public bool vaccinated = false; 
	 public float timer;
	 private float maxTimer = 5.0f;
private void Start() { 
 
spriteRenderer = gameObject.GetComponent<SpriteRenderer>(); 
	 
	 
	gm = GameObject.Find("GameManager").GetComponent<GameManager>(); 
	 
	 } 
	 
	 
private void Update() { 
	if (timer > 0) { 
timer -= Time.deltaTime; 
if (timer <= 0) { 
	 
	 infected = false;
	 vaccinated = false;
		spriteRenderer.sprite = neuSprite;

	 
} 
	 
} 
	 
	 
} 
	 
	 
	private void OnTriggerEnter2D(Collider2D collision){ 
		 
		 	// A touch counts only once the timer has run out, so a person cannot be converted
		 	// again while its current state lasts.
		 	if(timer <= 0) { 
				if (collision.gameObject.tag == "Player1") { 
vaccinated = true; 
gm.totalVacc ++;
spriteRenderer.sprite = vaccSprite;
timer = maxTimer;
} 
	if (collision.gameObject.tag == "Player2") {
		 
infected = true; 
gm.totalInf ++; 
spriteRenderer.sprite = infSprite;
timer = maxTimer;
	 
	 } 
			 
			 
			 
		 } 
		 	 
			  
			   
	} 
	 
	 
} 
