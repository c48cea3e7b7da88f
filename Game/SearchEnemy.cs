/*
 * Declares an empty SearchEnemy class with no fields or methods.
 */
using UnityEngine;

public class SearchEnemy {

}
