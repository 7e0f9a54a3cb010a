/*
 * Describes one purchasable item tied to a character, and can be serialized. The constructor used
 * fixes the mode and the price, and acquired always starts false.
 */
using System;

[System.Serializable]
public class Permanent{
	public string nombre;
	public string nombrePantalla;
	public Personaje personaje;
	public Modalidad modalidad;
	public int precio;
	public string shopID;
	public string resourceName;
	public bool acquired;

	public enum Personaje{
		Banana,
		Avocado,
		Tuna
	}
	public enum Modalidad{
		Normal,
		Especial,
		Dinero
	}
	public Permanent(string _nombre, string _nombrePantalla, Personaje _personaje, string _resourceName, string _shopID){
		this.nombre = _nombre;
		this.nombrePantalla = _nombrePantalla;
		this.personaje = _personaje;
		this.resourceName = _resourceName;
		this.acquired = false;
		this.shopID = _shopID;
		// Items built with a shop ID are always in Dinero mode, with precio set to 1000000.
		this.precio = 1000000;
		this.modalidad = Modalidad.Dinero;
	}
	public Permanent(string _nombre, string _nombrePantalla, Personaje _personaje, string _resourceName, Modalidad _modalidad){
		this.nombre = _nombre;
		this.nombrePantalla = _nombrePantalla;
		this.personaje = _personaje;
		this.resourceName = _resourceName;
		this.acquired = false;
		this.shopID = String.Empty;
		this.modalidad = _modalidad;
		// Normal costs 70 and Especial 150; if Dinero is passed here, precio keeps the int default
		// of 0.
		if(this.modalidad.Equals(Permanent.Modalidad.Normal)){
			this.precio = 70;
		}else if(this.modalidad.Equals(Permanent.Modalidad.Especial)){
			this.precio = 150;
		}
	}

	public string toString(){
		// The enum is joined by its name; for example, personaje Tuna gives nombre followed by "
		// de Tuna".
		string toReturn = this.nombre + " de " + this.personaje;
		return toReturn;
	}
}
