using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace TMPro.Examples
{
    /// <summary>
    /// Bobs each letter of a TMP text up and down around its own centre by moving mesh vertices.
    /// </summary>
    public class RYScoreWave : MonoBehaviour
    {
        [SerializeField] TMP_Text m_TextComponent;
        private struct VertexAnim
        {
            public float angleRange;
            public float angle;
            public float speed;
        }

        private bool hasTextChanged;
        public bool AnimateText;

        public float AngleMultiplier = 1.0f;
        public float SpeedMultiplier = 1.0f;
        public float CurveScale = 1.0f;

        /// <summary>
        /// posValues holds each letter's current direction (true = up) and offsetPerLetter its
        /// current vertical offset; both are sized to the character count when enabled.
        /// </summary>
        List<bool> posValues = new List<bool>();
        List<float> offsetPerLetter = new List<float>();
        public float SPEED = 3;
        public float PER_TO_REACH = 50;
        public float LETTER_MAX_OFFSET = 0.2f;
        /// <summary>
        /// Lists are rebuilt here from the text as it is now, so the text must be set before
        /// enabling; letters added later get no entry and are not animated.
        /// </summary>
        void OnEnable()
        {
            // Subscribe to event fired when text object has been regenerated.
            TMPro_EventManager.TEXT_CHANGED_EVENT.Add(ON_TEXT_CHANGED);
          
            posValues = new List<bool>();
            TMP_TextInfo textInfo = m_TextComponent.textInfo;
            int rangeEnd = textInfo.characterCount;
            offsetPerLetter = new List<float>();

             // A random start parity makes neighbouring letters move in opposite directions, with
             // either letter first.
             int stValue = Random.Range(0 ,2);
            for (int i = 0 ;i < rangeEnd ;i ++)
            {
                offsetPerLetter.Add(0.0f);
                posValues.Add( (i + stValue) % 2 == 0? true : false);
            }
        }

        void OnDisable()
        {
            // UnSubscribe to event fired when text object has been regenerated.
            TMPro_EventManager.TEXT_CHANGED_EVENT.Remove(ON_TEXT_CHANGED);
            AnimateText = false;
        }


        void Start()
        {
        }


        void Update()
        {
            if (AnimateText == true && ! RYUtilities.IS_LOW_END)
            {
            }
        }

        void ON_TEXT_CHANGED(Object obj)
        {
            if (obj == m_TextComponent)
                hasTextChanged = true;
        }

        /// <summary>
        /// One frame of the smooth wave: each letter eases toward +/-LETTER_MAX_OFFSET and reverses
        /// once past PER_TO_REACH percent of it.
        /// </summary>
        void AnimateVertexColorsNew()
        {
            // Need to force the text object to be generated so we have valid data to work with right from the start.
            m_TextComponent.ForceMeshUpdate();


            TMP_TextInfo textInfo = m_TextComponent.textInfo;

            Matrix4x4 matrix;
            int count = 0;
            

            hasTextChanged = true;

            // Create an Array which contains pre-computer Angle Ranges and Speeds for a bunch of characters.
            VertexAnim[] vertexAnim = new VertexAnim[1024];
            for (int i = 0; i < 1024; i++)
            {
                vertexAnim[i].angleRange = 0f;
                vertexAnim[i].speed = 0f;
            }

            

            

            // Allocate new vertices
            TMP_MeshInfo[] cachedMeshInfoVertexData = textInfo.CopyMeshInfoVertexData();

            // Cache the vertex data of the text object as the Jitter FX is applied to the original position of the characters.
            if (hasTextChanged)
            {
                cachedMeshInfoVertexData = textInfo.CopyMeshInfoVertexData();
                hasTextChanged = false;
            }

            int characterCount = textInfo.characterCount;

            for (int i = 0; i < characterCount; i++)
            {
                // Stops at letters beyond the lists built in OnEnable instead of indexing past
                // them.
                if (i >= offsetPerLetter.Count || i>= posValues.Count)
                    break;

                TMP_CharacterInfo charInfo = textInfo.characterInfo[i];

                if (!charInfo.isVisible)
                    continue;
                
                var vertAnim = vertexAnim[i];

               // Cache the vertex information for the character.
                int materialIndex = textInfo.characterInfo[i].materialReferenceIndex;
                int vertexIndex = textInfo.characterInfo[i].vertexIndex;
                Vector3[] sourceVertices = cachedMeshInfoVertexData[materialIndex].vertices;

               // Letter centre from the bottom-left and top-right corners; vertices are moved to
               // the origin, offset, then moved back.
               Vector3 offsetVec = (Vector2)(sourceVertices[vertexIndex + 0] + sourceVertices[vertexIndex + 2]) / 2f;

 
                // Allocate the destination vertex array to store character vertices modified by the VertexJitter FX.
                Vector3[] destinationVertices = textInfo.meshInfo[materialIndex].vertices;

                destinationVertices[vertexIndex + 0] = sourceVertices[vertexIndex + 0] - offsetVec;
                destinationVertices[vertexIndex + 1] = sourceVertices[vertexIndex + 1] - offsetVec;
                destinationVertices[vertexIndex + 2] = sourceVertices[vertexIndex + 2] - offsetVec;
                destinationVertices[vertexIndex + 3] = sourceVertices[vertexIndex + 3] - offsetVec;

               
                vertAnim.angle = 0.0f;

                // With defaults 50 and 0.2, a letter past 0.1 reverses, so it swings roughly
                // between -0.1 and +0.1 rather than reaching the maximum.
                if (Mathf.Abs(100.0f * (offsetPerLetter[i]/LETTER_MAX_OFFSET)) > PER_TO_REACH)
                {
                    posValues[i] = !posValues[i];
                }

                // Lerp by deltaTime * SPEED eases the letter toward the target; e.g. at 60 fps and
                // SPEED 3 it covers 5% of the remaining gap each frame.
                float nOff = Mathf.Lerp(offsetPerLetter[i] ,posValues[i] ? LETTER_MAX_OFFSET : -LETTER_MAX_OFFSET, Time.deltaTime * SPEED);
                offsetPerLetter[i] = nOff;

                Vector3 offset = new Vector3(0,nOff,0); 
                matrix = Matrix4x4.TRS(offset * CurveScale, Quaternion.Euler(0, 0,0), Vector3.one);

                destinationVertices[vertexIndex + 0] = matrix.MultiplyPoint3x4(destinationVertices[vertexIndex + 0]);
                destinationVertices[vertexIndex + 1] = matrix.MultiplyPoint3x4(destinationVertices[vertexIndex + 1]);
                destinationVertices[vertexIndex + 2] = matrix.MultiplyPoint3x4(destinationVertices[vertexIndex + 2]);
                destinationVertices[vertexIndex + 3] = matrix.MultiplyPoint3x4(destinationVertices[vertexIndex + 3]);

                destinationVertices[vertexIndex + 0] += offsetVec;
                destinationVertices[vertexIndex + 1] += offsetVec;
                destinationVertices[vertexIndex + 2] += offsetVec;
                destinationVertices[vertexIndex + 3] += offsetVec;

                

                vertexAnim[i] = vertAnim;
                
            }

            // Push changes into meshes
            for (int i = 0; i < textInfo.meshInfo.Length; i++)
            {
                textInfo.meshInfo[i].mesh.vertices = textInfo.meshInfo[i].vertices;
                m_TextComponent.UpdateGeometry(textInfo.meshInfo[i].mesh, i);
            }

            count++;
        }

        /// <summary>
        /// Coroutine variant: every 0.2 s each letter jumps to the opposite side at +/-0.2, with no
        /// easing.
        /// </summary>
        IEnumerator AnimateVertexColors()
        {
            // Need to force the text object to be generated so we have valid data to work with right from the start.
            m_TextComponent.ForceMeshUpdate();
            

            TMP_TextInfo textInfo = m_TextComponent.textInfo;

            int count = 0;
            Vector3[] vertices;
            Matrix4x4 matrix;
            
            

            hasTextChanged = true;

            // Create an Array which contains pre-computer Angle Ranges and Speeds for a bunch of characters.
            VertexAnim[] vertexAnim = new VertexAnim[1024];
            for (int i = 0; i < 1024; i++)
            {
                vertexAnim[i].angleRange = 0f;
                vertexAnim[i].speed = 0f;
            }

            

            

            // Allocate new vertices
            TMP_MeshInfo[] cachedMeshInfoVertexData = textInfo.CopyMeshInfoVertexData();

            while (true)
            {
                // Cache the vertex data of the text object as the Jitter FX is applied to the original position of the characters.
                if (hasTextChanged)
                {
                    cachedMeshInfoVertexData = textInfo.CopyMeshInfoVertexData();
                    hasTextChanged = false;
                }

                

                int characterCount = textInfo.characterCount;

                // If No Characters then just yield and wait for some text to be added
                if (characterCount == 0)
                {
                    yield return new WaitForSeconds(0.25f);
                    continue;
                }

                for (int i = 0; i < characterCount; i++)
                {
                    TMP_CharacterInfo charInfo = textInfo.characterInfo[i];

                    if (!charInfo.isVisible)
                        continue;
                    
                    var vertAnim = vertexAnim[i];

                   // Cache the vertex information for the character.
                    int materialIndex = textInfo.characterInfo[i].materialReferenceIndex;
                    int vertexIndex = textInfo.characterInfo[i].vertexIndex;
                    Vector3[] sourceVertices = cachedMeshInfoVertexData[materialIndex].vertices;

                   Vector3 offsetVec = (Vector2)(sourceVertices[vertexIndex + 0] + sourceVertices[vertexIndex + 2]) / 2f;

 
                    // Allocate the destination vertex array to store character vertices modified by the VertexJitter FX.
                    vertices = textInfo.meshInfo[materialIndex].vertices;

                    vertices[vertexIndex + 0] = sourceVertices[vertexIndex + 0] - offsetVec;
                    vertices[vertexIndex + 1] = sourceVertices[vertexIndex + 1] - offsetVec;
                    vertices[vertexIndex + 2] = sourceVertices[vertexIndex + 2] - offsetVec;
                    vertices[vertexIndex + 3] = sourceVertices[vertexIndex + 3] - offsetVec;

                   

                   

                    vertAnim.angle = Mathf.SmoothStep(-vertAnim.angleRange, vertAnim.angleRange, Mathf.PingPong(count / 25f * vertAnim.speed, 1f));
                    vertAnim.angle = 0.0f;

                    // Indexes posValues without a bounds check, so it needs the text to have at
                    // least as many letters as when it was enabled.
                    posValues[i] = !posValues[i];
                    Vector3 offset = new Vector3(0, posValues[i] ?  0.2f : -0.2f ,0); 
                    matrix = Matrix4x4.TRS(offset * CurveScale, Quaternion.Euler(0, 0,0), Vector3.one);

                    vertices[vertexIndex + 0] = matrix.MultiplyPoint3x4(vertices[vertexIndex + 0]);
                    vertices[vertexIndex + 1] = matrix.MultiplyPoint3x4(vertices[vertexIndex + 1]);
                    vertices[vertexIndex + 2] = matrix.MultiplyPoint3x4(vertices[vertexIndex + 2]);
                    vertices[vertexIndex + 3] = matrix.MultiplyPoint3x4(vertices[vertexIndex + 3]);

                    vertices[vertexIndex + 0] += offsetVec;
                    vertices[vertexIndex + 1] += offsetVec;
                    vertices[vertexIndex + 2] += offsetVec;
                    vertices[vertexIndex + 3] += offsetVec;

                    

                    vertexAnim[i] = vertAnim;
                    
                }

                // Push changes into meshes
                for (int i = 0; i < textInfo.meshInfo.Length; i++)
                {
                    textInfo.meshInfo[i].mesh.vertices = textInfo.meshInfo[i].vertices;
                    m_TextComponent.UpdateGeometry(textInfo.meshInfo[i].mesh, i);
                }

                count++;

                
                yield return new WaitForSeconds(0.2f);
            }
        }
    }
}
