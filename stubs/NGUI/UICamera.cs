// Stands in for NGUI 2's UICamera: the component on a UI camera that turns touches into events
// (OnPress, OnClick, OnDrag, ...) sent to the touched object. Here the host sends those messages itself;
// the scripts only switch this component on and off.
using UnityEngine;

public class UICamera : MonoBehaviour
{
}
