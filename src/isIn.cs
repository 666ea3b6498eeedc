using UnityEngine;

public class isIn : MonoBehaviour
{
    public bool activo;

    // Lanzando raycast
    RaycastHit Hit = new RaycastHit { distance = Mathf.Infinity };
    public float hitdistance;
    // publico porque quiero saber la distancia
    public float mindistance;

    // Verificar si está muy alejado de la camara

    public bool alejado;
    RaycastHit SideR = new RaycastHit { distance = Mathf.Infinity };
    public float SideRdistance;
    RaycastHit SideL = new RaycastHit { distance = Mathf.Infinity };
    public float SideLdistance;
    /// <summary>
    /// Distances are read before the casts, so each value comes from the previous physics step.
    /// </summary>
    void FixedUpdate()
    {
        // Variables del raycast

        hitdistance = Hit.distance;
        SideRdistance = SideR.distance;
        SideLdistance = SideL.distance;

        // Only colliders on the "Wall" layer are hit; a miss counts as a wall infinitely far away.
        if (!Physics.Raycast(transform.position, -transform.forward, out Hit, Mathf.Infinity, (1 << LayerMask.NameToLayer("Wall")))) Hit.distance = Mathf.Infinity;
        Debug.DrawLine(transform.position, Hit.point, Color.cyan);

        // Hacia la derecha

        if (!Physics.Raycast(transform.position,transform.right, out SideR, Mathf.Infinity, (1 << LayerMask.NameToLayer("Wall")))) SideR.distance = Mathf.Infinity;
        Debug.DrawLine(transform.position, SideR.point, Color.cyan);

        // Hacia la izquierda

        if (!Physics.Raycast(transform.position, -transform.right, out SideL, Mathf.Infinity, (1 << LayerMask.NameToLayer("Wall")))) SideL.distance = Mathf.Infinity;
        Debug.DrawLine(transform.position, SideL.point, Color.cyan);

        // activo is never cleared while not alejado, so once set it stays true until alejado
        // becomes true.
        if (!alejado)
        {
            if (hitdistance < mindistance || SideRdistance < mindistance || SideLdistance < mindistance)
            {
                activo = true;
            }
        }
        if (alejado)
        {
            activo = false;
        }
    }
}
