/*
 * Menu column with no behaviour beyond what MenuColumn provides.
 */
using UnityEngine;

public class FenrirTable : MenuColumn {

}
