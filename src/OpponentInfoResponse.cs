/*
 * Holds an opponent's name, photo and rating, and formats all three into one readable line.
 */
using UnityEngine;
using System.Xml.Serialization;

public class OpponentInfoResponse
{
    public string name;
    public string photo;
    public int rating;

    public OpponentInfoResponse()
    {

    }

    public override string ToString()
    {
        return string.Format("Name: {0}, Photo: {1}, Rating: {2}", name, photo, rating);
    }
}
