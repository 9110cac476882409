/*
 * A pickup item. 启用 drops it at a random spot and shows it; while enabled it spins, and a collider
 * tagged Player picks it up, which spawns one of the first five skill prefabs under wall and hides
 * the item. Update keeps the model and collider in step with 是否启用, so clearing the flag elsewhere,
 * as 初始化 does, hides the item on the next frame.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public Transform model;
    public Collider _collider;
    public bool 是否启用;
    public ParticleSystem particle;
    // Start is called before the first frame update
    void Start()
    {
        particle.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        if (是否启用)
        {
            if (!model.gameObject.activeSelf)
            {
                model.gameObject.SetActive(true);
                _collider.enabled = true;
            }
            // Spins about the local z axis at 500 degrees per second.
            transform.Rotate(new Vector3(0, 0, 1)*Time.deltaTime*500f);
        }
        else
        {
            if (particle.isPlaying)
            {
                particle.Stop();
            }
            if (model.gameObject.activeSelf)
            {
                model.gameObject.SetActive(false);
                _collider.enabled = false;
            }
        }
    }

    public void 启用()
    {
        // Calling this while the item is already active does nothing, so an item that is on the
        // field is never moved.
        if (是否启用)
        {
            return;
        }
        // The integer Random.Range excludes its upper bound, so x falls in -35..34 and z in
        // -18..17.
        transform.position = new Vector3(Random.Range(-35, 35), 1, Random.Range(-18, 18));
        是否启用 = true;
        model.gameObject.SetActive(true);
        _collider.enabled = true;
        particle.Play();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // Random.Range(0, 5) returns 0 to 4, so only the first five entries of skills can be
            // spawned.
            Transform skill = Instantiate(GameManage.Instance.prefabControl.skills[Random.Range(0, 5)]);
            skill.transform.SetParent(GameManage.Instance.wall);
            model.gameObject.SetActive(false);
            _collider.enabled = false;
            GameManage.Instance.audioControl.拾取道具();
            是否启用 = false;
            particle.Stop();
        }
    }
}
