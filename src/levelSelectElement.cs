/*
 * A level button that unlocks when its number is at most the saved UnlockedLevel, or is level 1,
 * then spawns a bobbing model in place of the lock text. Hovering reports the level to levelSelect
 * and clicking loads scene level + 1.
 */
using UnityEngine;

public class levelSelectElement : MonoBehaviour {
	
	public bool locked = true;
	public Texture texture;
	public int level = 1;
	public levelSelect parent;
	public GameObject	text;
	public Transform	prefab;
	private Transform model;
	
	void Start () {
		Time.timeScale = 1;
		if(level <= PlayerPrefs.GetInt("UnlockedLevel") || level == 1)
		{
			locked = false;
			 model = (Transform) Instantiate(prefab, transform.position, Quaternion.identity);
			 model.eulerAngles = new Vector3(model.eulerAngles.x, 90, model.eulerAngles.z);
			 model.parent = transform.parent;
			Destroy(text);
		}
	}
	
	void Update()
	{
		if(!locked)
		model.position = new Vector3(model.position.x, Mathf.Sin(Time.time)*0.2f, model.position.z);
	}
	
	void OnMouseDown()
	{
		if(!locked)
		Application.LoadLevel(level + 1);
	}
	
	void OnMouseOver()
	{
		if(!locked)
		parent.level = level;
	}
	
	void OnMouseExit()
	{
		parent.level = 0;
	}
}
