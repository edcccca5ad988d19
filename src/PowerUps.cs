/*
 * Turns power-up effect objects on when named pickup colliders touch this trigger, and off again
 * after eight seconds. OnTriggerEnter matches the collider name, activates the effect, stamps
 * Time.time and raises a flag. Update compares each stamp plus 8 against the clock, and also pins
 * the candy-slurp effect to a point found once in Awake.
 */
using System;
using UnityEngine;

[AddComponentMenu("Renterix's Script/Power Ups")]
public class PowerUps : MonoBehaviour
{
    private const float gap = 8f;

    public GameObject candySlurp;

    public GameObject elixir;

    public GameObject zoomer;

    private float timer1;

    private float timer2;

    private float timer3;

    private float timer4;

    private bool _candySlurp;

    private bool _elixir;

    private bool _zoomer;

    private Transform candySlurpPositionObject;

    private void Awake()
    {
        // Needs a parent object; if the path is not found, Find gives null and Update skips the
        // follow.
        this.candySlurpPositionObject = base.transform.parent.Find("Boy 1.1/CandySlurpPosition");
    }

    private void OnTriggerEnter(Collider hit)
    {
        if (hit.name == "CandySlurpTrigger")
        {
            this.ActDeact(this.candySlurp, true);
            // For example, picked up at 12.0 s, it switches off on the first frame after 20.0 s.
            this.timer1 = Time.time;
            this._candySlurp = true;
            // Only the slurp pickup is destroyed; the other pickups remain in the scene.
            UnityEngine.Object.Destroy(hit.gameObject);
        }
        else if (hit.name == "ElixirTrigger")
        {
            this.ActDeact(this.elixir, true);
            this.timer2 = Time.time;
            this._elixir = true;
        }
        else if (hit.name == "ZoomerTrigger")
        {
            this.ActDeact(this.zoomer, true);
            this.timer3 = Time.time;
            this._zoomer = true;
        }
        else if (hit.name == "MysteryBoxTrigger")
        {
        }
    }

    private void Update()
    {
        if (this.candySlurpPositionObject)
        {
            this.candySlurp.transform.position = this.candySlurpPositionObject.position;
        }

        if (this._candySlurp && Time.time > this.timer1 + 8f)
        {
            this._candySlurp = false;
            this.ActDeact(this.candySlurp, false);
        }

        if (this._elixir && Time.time > this.timer2 + 8f)
        {
            this._elixir = false;
            this.ActDeact(this.elixir, false);
        }

        if (this._zoomer && Time.time > this.timer3 + 8f)
        {
            this.ActDeact(this.zoomer, false);
        }
    }

    private void ActDeact(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}
