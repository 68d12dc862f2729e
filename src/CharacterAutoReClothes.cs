/*
 * Sets up a character model's look: Start sets NoFall on the Animator of a direct child,
 * SetCharacterWeaponModel swaps in a weapon clone under WeaponPosi, and ClothesHair swaps the hair
 * mesh and texture.
 */
using UnityEngine;

public class CharacterAutoReClothes : MonoBehaviour
{
	public SkinnedMeshRenderer HairModel;
	public  bool IsClothes=true;//默认为真
	[SerializeField]
	private bool[] ClothesModelS = new bool[]{ true, true, true, true, true };
	public Transform WeaponPosi;

	Animator myDamageEnemyAnim;

	void Start ()
	{
		foreach (Transform child in this.transform) {
			// The last direct child with an Animator wins; if there is none, the SetBool call
			// throws.
			if (child.GetComponent<Animator> () != null) {
				myDamageEnemyAnim = child.GetComponent<Animator> ();
			}
		}
		myDamageEnemyAnim.SetBool ("NoFall", true);

	}

	public GameObject WeaponModel;

	public void SetCharacterWeaponModel (GameObject ga)
	{
		// The old weapon is destroyed first, so only one clone is held at a time.
		if (WeaponModel != null) {
			Destroy (WeaponModel);
		}
		WeaponModel = (GameObject)Instantiate (ga, Vector3.zero, Quaternion.identity);
		WeaponModel.transform.parent = WeaponPosi.transform;
		WeaponModel.transform.localPosition = new Vector3 (-0.0363f, 0.0075f, -0.0073f);
		WeaponModel.transform.localRotation = Quaternion.Euler (new Vector3 (48.12383f,-92.34637f,94.82011f));
		WeaponModel.transform.localScale = new Vector3 (0.32f, 0.48f, 0.32f);

	}

	public Transform m_skillPos;

	public void ClothesHair (Mesh myHairMesh, Texture myHairTexture, int Hairindex)
	{
		// Hairindex selects a slot in ClothesModelS; both IsClothes and that slot must be true for
		// the hair to change.
		if (IsClothes && ClothesModelS [Hairindex]) {
			HairModel.sharedMesh = myHairMesh;
			HairModel.materials [0].mainTexture = myHairTexture;
		}
	}
}
