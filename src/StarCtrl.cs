/*
 * A UIOrderContainer subclass for star rows that adds no members.
 */
using UnityEngine;

public class StarCtrl : UIOrderContainer {

}
