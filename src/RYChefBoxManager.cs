/*
 * Declares an empty class with no fields or methods.
 */
using UnityEngine;
using Almevia;

public class RYChefBoxManager {



}
