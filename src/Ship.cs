/// <summary>
/// Holds a vessel code and its display name. An unknown code is still stored as given, but it shows
/// the first vessel's name.
/// </summary>
public class Ship
{
    public string code { get; set; }
    //Se utilizará un código (SadoShipStatus) para enviar pedir la información del barco a la BD.
    public string name { get; set; }

    public Ship (string _ship)
    {
        code = _ship;
        switch (code)
        {
            case "29HE":
                name = "BIO HESPERIDES";
                break;
            case "29AH":
                name = "BO SARMIENTO DE GAMBOA";
                break;
            case "29GD":
                name = "BO GARCIA DEL CID";
                break;
            default:
                name = "BIO HESPERIDES";
                break;
        }
    }

    public void setShip(string _code, string _name)
    {
        code = _code;
        name = _name;
    }
}
