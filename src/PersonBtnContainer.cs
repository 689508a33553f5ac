/*
 * Grid container with no members of its own beyond UIGridContainer.
 */
using UnityEngine;

public class PersonBtnContainer : UIGridContainer
{

}
