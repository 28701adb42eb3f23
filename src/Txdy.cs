/*
 * Serializable chapter record whose fighters string lists each stage's team of role IDs.
 */
using UnityEngine;

[System.Serializable]
public class Txdy 
{
    public int ids;
    public string name;
    public string fighters;
    public int topGoods;
    public string des;
}
