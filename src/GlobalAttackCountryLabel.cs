/*
 * Clicking the label starts an attack through the parent's GlobalAttack component.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GlobalAttackCountryLabel : MonoBehaviour
{
    public void OnClick() {
        this.transform.parent.GetComponent<GlobalAttack>().AttackACountry();
    }
}
