// Replacement for ProCamera2D (Com.LuisPedroFonseca.ProCamera2D): not ProCamera2D. It moves its
// camera smoothly toward its targets and keeps the view inside the numeric bounds.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : MonoBehaviour
    {
        public float smoothness = 5;
        public float top = float.MaxValue, right = float.MaxValue, bottom = float.MinValue, left = float.MinValue;
        readonly List<Transform> targets = new List<Transform>();
        Vector3 position;

        public void AddCameraTarget(Transform target) { targets.Add(target); }
        public void RemoveAllCameraTargets() { targets.Clear(); }

        /// <summary>Drops the smoothing: the camera starts again from where it stands.</summary>
        public void ResetMovement() { position = transform.position; }

        void LateUpdate()
        {
            targets.RemoveAll(t => t == null);
            if (targets.Count == 0) return;
            Vector3 goal = Vector3.zero;
            foreach (Transform t in targets) goal += t.position / targets.Count;
            position += (goal - position) * Mathf.Clamp(smoothness * Time.deltaTime, 0, 1);
            float halfHeight = GetComponent<Camera>().orthographicSize, halfWidth = halfHeight * Screen.width / Screen.height;
            position = new Vector3(Mathf.Clamp(position.x, left + halfWidth, right - halfWidth), Mathf.Clamp(position.y, bottom + halfHeight, top - halfHeight), transform.position.z);
            transform.position = position;
        }
    }
}
