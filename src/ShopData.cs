using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// What playerShop.dat holds: the active ball, the balls bought and the coins, one purse for the
/// shop and the game.
/// </summary>
[Serializable]
public class ShopData
{
    public string Ball_Active = "Ball_White";
    public bool bought_Ball_Red;
    public bool bought_Ball_Black;
    public bool bought_Ball_Yellow;
    public bool bought_Ball_Blu;
    public int Monete;

    static string FilePath { get { return Application.persistentDataPath + "/playerShop.dat"; } }

    /// <summary>
    /// Reads the file as Controller.LoadShop does; with no file, the white ball, nothing bought and
    /// no coins.
    /// </summary>
    public static ShopData Load()
    {
        if (!File.Exists(FilePath))
            return new ShopData();

        BinaryFormatter bf = new BinaryFormatter { Binder = new ShopDataBinder() };
        using FileStream file = File.Open(FilePath, FileMode.Open);
        return (ShopData)bf.Deserialize(file);
    }

    public void Save()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(FilePath);
        bf.Serialize(file, this);
        file.Close();
    }
}

/// <summary>
/// Lets the reader of playerShop.dat build a ShopData and no other type, whatever the file names.
/// </summary>
public class ShopDataBinder : SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        if (typeName == typeof(ShopData).FullName)
            return typeof(ShopData);

        throw new SerializationException("playerShop.dat holds a " + typeName + ", not a ShopData");
    }
}
