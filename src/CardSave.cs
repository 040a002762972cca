/*
 * Serializable records pairing a card id with its level, grouped in a list.
 */
using System;
using System.Collections.Generic;


[Serializable]
public class CardSaveList
{
    public List<CardSave> cardsList = new List<CardSave>();
}


[Serializable]
public class CardSave
{
    public int cardId;
    public int level;
}
