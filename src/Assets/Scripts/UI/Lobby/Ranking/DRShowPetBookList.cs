/*
 * Parses this object's name as an int and hands it to ClickPetBookList on Pet_Book's
 * DRClickPetBook.
 */
using UnityEngine;

/*=============================
	DRShowPetBookList
=============================*/
public class DRShowPetBookList : MonoBehaviour {

	public GameObject Pet_Book;

	void ClickPetBookList()
	{
		Pet_Book.GetComponent<DRClickPetBook>().ClickPetBookList(int.Parse(this.gameObject.name));
	}
}
