/*
 * Checks trigger zone scripts through physics overlaps. Zone builds an inactive trigger box whose
 * layer mask lets only the player layer through. Body builds a gravity-free dynamic body on a
 * chosen layer at a chosen x. Tests move bodies in and out of the zone and run frames, so enter
 * and exit events come from the physics step rather than from direct calls.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TriggerTests : EngineTest
    {
        const int PlayerLayer = 9;

        static T Zone<T>() where T : MonoBehaviour
        {
            var go = new GameObject("Zone");
            go.SetActive(false);
            go.AddComponent<BoxCollider2D>().isTrigger = true;
            var zone = go.AddComponent<T>();
            // Writes the serialized triggerLayer mask in the shape Unity stores a LayerMask,
            // m_Mask. 1 << 9 is 512, so only layer 9 passes.
            JsonUtility.FromJsonOverwrite("{\"triggerLayer\":{\"m_Mask\":" + (1 << PlayerLayer) + "}}", zone);
            return zone;
        }

        static Collider2D Body(int layer, float x)
        {
            var go = new GameObject("Body") { layer = layer };
            go.transform.position = new Vector3(x, 0, 0);
            // A Rigidbody2D is needed for overlaps to raise trigger events, and zero gravity keeps
            // the body at y = 0 inside the box.
            go.AddComponent<Rigidbody2D>().gravityScale = 0;
            return go.AddComponent<BoxCollider2D>();
        }

        [Fact]
        public void TeleporterFiresAfterHalfSecondInside()
        {
            var portal = Zone<Teleporter>();
            var anim = portal.gameObject.AddComponent<Animator>();
            AdventureScene.Set(portal, "anim", anim);
            portal.gameObject.SetActive(true);
            Collider2D fired = null;
            portal.onTriggerEnter += c => fired = c;
            var player = Body(PlayerLayer, 5);

            // Not interactable: entering starts nothing.
            player.transform.position = Vector3.zero;
            Engine.Run(1f);
            Assert.Null(fired);

            // Leaving before 0.5 s cancels.
            player.transform.position = new Vector3(5, 0, 0);
            // A step with the player outside makes the next move back inside count as a fresh
            // enter.
            Engine.Step(1 / 60f);
            portal.interactable = true;
            player.transform.position = Vector3.zero;
            Engine.Run(0.3f);
            // After 0.3 s inside, the animator's Active flag is already on; leaving clears it
            // without firing.
            Assert.True(anim.GetBool(Animator.StringToHash("Active")));
            player.transform.position = new Vector3(5, 0, 0);
            Engine.Run(1f);
            Assert.Null(fired);
            Assert.False(anim.GetBool(Animator.StringToHash("Active")));

            // Staying 0.5 s fires with the entering collider.
            player.transform.position = Vector3.zero;
            // 0.4 s inside is not enough, while 0.6 s passes the 0.5 s wait and fires with the
            // player's own collider.
            Engine.Run(0.4f);
            Assert.Null(fired);
            Engine.Run(0.2f);
            Assert.Same(player, fired);
        }

        [Fact]
        public void ColliderTriggerEnterRelaysOnlyMaskedLayers()
        {
            var zone = Zone<ColliderTriggerEnter>();
            zone.gameObject.SetActive(true);
            int count = 0;
            zone.onTriggerEnter += c => count++;
            // A layer 0 body overlaps the zone but is ignored. The player body stays inside for
            // 0.5 s yet is relayed only once.
            Body(0, 0);
            Engine.Step(1 / 60f);
            Assert.Equal(0, count);
            Body(PlayerLayer, 0);
            Engine.Run(0.5f);
            Assert.Equal(1, count);
        }
    }
}
