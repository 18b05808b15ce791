using UnityEngine;

/// <summary>
/// Kitchen data: prices and effects of the food and drinks, in the order of the Food{i}Btn and
/// Drink{i}Btn buttons, and the prefabs put under the finger.
/// </summary>
public class foodController : MonoBehaviour {
	public static foodController thisScript;
	public int[] foodPriceArray;
	public int[] foodSitostPtArray;							// Сытость за каждую еду.
	public int[] drinkPriceArray;
	public int[] drinkPropertyArray;						// Тонус (0-3), радость (4) или уровень (5).
	public GameObject[] foodPrefabs;
	public GameObject[] drinkPrefabs;
	public GameObject brushPrefab;
	public GameObject brushColliderPrefab;

	void Awake() {
		thisScript = this;
	}
}
