/*
 * Keeps bullet-hole decals stuck to a cloth paper target while the cloth moves. Update copies the
 * cloth's vertex and normal arrays each frame, then MoveDecals places each active decal at its
 * pinned vertex plus a stored offset. AttachDecal pins the next decal in a ring to the vertex
 * nearest a hit, sizes it by the weapon's caliber and kicks the cloth backward with a negative z
 * acceleration. DropImpactForce then eases that acceleration back toward zero over the following
 * frames.
 */
using UnityEngine;

[System.Serializable]
public class PaperTargetHandler : MonoBehaviour 
{
    public Cloth intCloth;
    private int[] decalPinnedVertexIndex;
    public Transform[] decals;
    private bool[] decalActive;
    private Vector3[] decalOffset;
    private float decalZOffset = .1f;
    private int currentDecal = 0;
    private TargetHandler targetHandler;
    public GameObject nonPaperTarget;

    private Vector3[] clothNormals;
    private Vector3[] clothVerts;
    public virtual void Start()
    {
        targetHandler = (TargetHandler) gameObject.GetComponent(typeof(TargetHandler));
        decalPinnedVertexIndex = new int[decals.Length];
        decalActive = new bool[decals.Length];
        decalOffset = new Vector3[decals.Length];
	}
    

    public virtual void Update()
    {
        if (intCloth != null)
        {
            // AttachDecal and MoveDecals read these cached arrays, so AttachDecal needs at least
            // one Update with a cloth already run.
            clothNormals = intCloth.normals;
            clothVerts = intCloth.vertices;
        }

        if (intCloth != null) DropImpactForce();
        if (decals.Length > 0) MoveDecals();
	}

    public virtual void DropImpactForce()
    {
        // Runs only while z is negative. Adding 5 per second means a kick of -2 fades in about 0.4
        // seconds, possibly ending slightly above zero.
        if (!(intCloth.externalAcceleration.z >= 0))
        {
            Vector3 acceleration = intCloth.externalAcceleration;
            acceleration.z += Time.deltaTime * 5;
            intCloth.externalAcceleration = acceleration;
        }
    }

    public virtual void AttachDecal(Vector3 hitPos)
    {
        // Find Nearest Vert
        decalPinnedVertexIndex[currentDecal] = FindNearest2DVertex(hitPos);
        // Keeps the hit's x/y offset from the vertex, but the z part is replaced by the fixed
        // decalZOffset.
        decalOffset[currentDecal] = hitPos - clothVerts[decalPinnedVertexIndex[currentDecal]];
        decalOffset[currentDecal].z = decalZOffset;
        decalActive[currentDecal] = true;

        // Scale decal based on caliber (the ammunition's diameter is in inches)
        float diameter = GlobalControl.ACTIVEWEAPON.characteristics.ammunition.diameter * 25.4f;
        // Converts inches to millimetres and maps 9 mm to scale 1, adding 0.1 per extra mm. A 0.45
        // inch round is 11.43 mm, giving a scale of 1.243.
        diameter -= 9f; // 9mm
        diameter =  1 + diameter * .1f;

        // A random backward kick between -2 and -0.5, which DropImpactForce later relaxes.
        float jerk = -Random.Range(.5f, 2f);
        Vector3 acceleration = intCloth.externalAcceleration;
        acceleration.z = jerk;
        intCloth.externalAcceleration = acceleration;
        targetHandler.PlayClothImpactAudio();

        decals[currentDecal].localScale = new Vector3(diameter, diameter, diameter);
        // Decals are reused in a ring, so once all are placed the oldest is moved to the newest
        // hit.
        currentDecal++;
		if (currentDecal >= decals.Length) currentDecal = 0;
    }

    public virtual void MoveDecals()
    {
        var currentVertPos = new Vector3();
        for(int i = 0; i < decals.Length; i++)
        {
            if(decalActive[i])
            {
                currentVertPos = clothVerts[decalPinnedVertexIndex[i]];
                currentVertPos += decalOffset[i];
                decals[i].position = currentVertPos;
                // Turns the decal to face along the pinned vertex's normal.
                decals[i].rotation = Quaternion.LookRotation(clothNormals[decalPinnedVertexIndex[i]]);
            }
        }
    }

    public virtual int FindNearest3DVertex(Vector3 hitPos)
    {
        int foundIndex = 0;
        float shortestDist = 100;
        float dist = 0;
        for(int i = 0; i < intCloth.vertices.Length; i++)
        {
            dist = Vector3.Distance(hitPos, intCloth.vertices[i]);
            if(dist < shortestDist)
            {
                shortestDist = dist;
                foundIndex = i;
            }
        }
        return foundIndex;
    }

    public virtual void ResetTarget()
    {
        for (int i = 0; i < decals.Length; i++)
        {
            // Each decal is placed in turn, and each placement also kicks the cloth and plays the
            // impact audio.
            currentDecal = i;
            AttachDecal(new Vector3(-14.12f, 2.043923f, -8.056f));
        }
        currentDecal = 0;

    }

    public virtual int FindNearest2DVertex(Vector3 hitPos)
    {
        int foundIndex = 0;
        // A vertex is only found if it lies closer than 100 units. Otherwise index 0 is returned,
        // and on ties the first vertex found is kept.
        float shortestDist = 100;
        float dist = 0;
        for (int i = 0; i < intCloth.vertices.Length; i++)
        {
            // Compares only x and y, so the cloth's depth is ignored.
            dist = Vector2.Distance(
                new Vector2(hitPos.x,                 hitPos.y),
                new Vector2(intCloth.vertices[i].x, intCloth.vertices[i].y));

            if (dist < shortestDist)
            {
                shortestDist = dist;
                foundIndex = i;
            }
        }
        return foundIndex;
    }

    public virtual void OnDestroy()
    {
        // RemovePaper nulls decals before destroying this component, so this returns early then.
        if(decals == null) return;
        if(decals.Length > 0)
        {
            for(int i = 0; i < decals.Length; i++)
            {
                if(decals[i] != null) Destroy(decals[i].gameObject);
            }
        }
    }

    public virtual void RemovePaper()
    {
        Destroy(intCloth.gameObject);
        if(decals.Length > 0)
        {
            for (int i = 0; i < decals.Length; i++)
            {
                Destroy(decals[i].gameObject);
            }
        }
        nonPaperTarget.collider.enabled = true;
        decals = null;
        Destroy(this);
    }

    // Moves the hit marks under the DecalParent object and hides the non-paper target.
    public virtual void RemoveStaticPaper()
    {
        Transform staticDecals = GameObject.Find("DecalParent").transform;
        if(decals.Length > 0)
        {
            for(int i = 0; i < decals.Length; i++)
            {
                decals[i].parent = staticDecals;
                // Inactive decals are skipped by MoveDecals, so they stay fixed under their new
                // parent.
                decalActive[i] = false;
            }
        }
        nonPaperTarget.SetActive(false);
    }


}
