/*
 * Each frame it counts tagged people who are infected or vaccinated right now, ticks down a
 * countdown shown on a text mesh, and at zero passes the running vaccination total to the
 * game-over screen.
 */
using UnityEngine; 
using UnityEngine.SceneManagement; 
	 
	 
public class GameManager:MonoBehaviour { 
	 
public GameObject[] people; 
public int numOfInf; 
public int totalInf; 
public int numOfVacc; 
public int totalVacc; 
public float timer = 20; 
	 public TextMesh timerText; 
private Person person; 
	public GameOver gameOverScript; 
private void Start() { 
 
people = GameObject.FindGameObjectsWithTag("Person"); 
	 
	 } 
	 
	 
private void Update() { 
	 
	 	timerText.text = timer.ToString("f0");
	 
// Zeroed every frame, so these hold current counts, while the total fields only grow as Person
// adds to them.
numOfInf = 0; 
numOfVacc = 0; 
for (int a=0; a<people.Length; a++) { 
person = people[a].GetComponent<Person>(); 
	 
	if (person.infected) { 
		 
numOfInf ++; 
	 
		 
	 } 
	 
	 if (person.vaccinated) { 
		 
numOfVacc ++; 
	 
		 
	 } 
	 
	 
	 } 
	 
	timer -= Time.deltaTime;
	
	if(timer < 0){
		timer = 0;
		gameOverScript.Setup(totalVacc);
	}


} 
	 
} 
