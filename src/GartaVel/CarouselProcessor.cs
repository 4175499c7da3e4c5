/*
 * Moves a ScrollRect's content after a drag ends. With inertia on, the content coasts with
 * decaying velocity; otherwise, or once the coast slows enough, it eases until the nearest button
 * is centered. The normalized position can also wrap so the content cycles. Drag callbacks and
 * AddImpulse set the sliding and movingToPosition flags. LateUpdate advances the active mode,
 * wraps, and records the last two positions from which velocity is measured. Every button under
 * the content must carry a CarouselMarker, because its marked flag is read without a null check.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// A fast way to make a content that flows about freely, 
// but that settles snappy on the closest element.
//
// Fun to add spice to a boring interface. 
// Only handles horizontal or vertical.

namespace GartaVel
{
    [RequireComponent(typeof(ScrollRect))]
    public class CarouselProcessor : MonoBehaviour, IInitializePotentialDragHandler, IEndDragHandler {

        private RectTransform contentRectTransform;

        /// <summary>
        /// These are the anchoredPosition endpoints of a snap, and currentProgress runs from 0 to 1
        /// between them.
        /// </summary>
        private Vector2 targetPosition;
        private Vector2 startingPosition;
        private float currentProgress;
        private CarouselMarker targetMarker;

        public bool snap = true;
        /// <summary>
        /// A marked button's distance is divided by this, so 2 makes a marked button count as half
        /// as far away.
        /// </summary>
        [Range(0.001f, 2.0f)]
        public float stickyFactor = 1.0f;

        // Don't allow to touch a new button until the last is left
        public bool nonStick;

        public bool reveal;

        public bool inertia;

        public bool horizontalWrap;
        public bool verticalWrap;

        public bool centerOnStartup = true;
        public float snapSpeed = 10.0f;
        public float inertialDamping = 1.0f;
        public float inertiaStopThreshold = 0.1f;

        /// <summary>
        /// LateUpdate checks sliding before movingToPosition, so a coast finishes before any snap
        /// eases in.
        /// </summary>
        bool movingToPosition;
        bool sliding;
        /// <summary>
        /// Holds the whole units subtracted by the last wrap, so the next velocity step can add
        /// them back.
        /// </summary>
        Vector2 wrapCount = Vector2.zero;
        Vector2 lastPos = Vector2.zero;
        Vector2 secondLastPos = Vector2.zero;
        Vector2 inertiaSpeed = Vector2.zero;

        public bool moving
        {
            get { return sliding || movingToPosition; }
        }

        public void OnInitializePotentialDrag(PointerEventData eventData)
        {
            // Cancel whatever motion we make.
            movingToPosition = false;
            sliding = false;
            // Zeroed so that a wrap from before the drag doesn't inflate the next measured
            // velocity.
            wrapCount = Vector2.zero;

            // Instantly set the mask off, and let the motion determine when we should return it.
            if (reveal)
            {
                Mask mask = this.gameObject.GetComponent<Mask>();
                mask.enabled = false;
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            // Only apply the mask when we aren't moving the content
            if (reveal)
            {
                Mask mask = this.gameObject.GetComponent<Mask>();
                mask.enabled = true;
            }

            // Inertia takes precedence, and the snap is deferred to LateUpdate once the slide
            // drops below the stop threshold.
            if (inertia)
            {
                sliding = true;
            }
            else if (snap)
            {
                SnapToClosest();
            }

        }

        void Start()
        {
            // Get the content rect, it should always exist
            ScrollRect scroller = this.gameObject.GetComponent<ScrollRect>();
            contentRectTransform = scroller.content;

            if (centerOnStartup)
            {
                CenterOnButton();
                // Don't animate the initial motion.
                currentProgress = 1.0f;
            }
        }

        void LateUpdate()
        {
            ScrollRect scroller = this.gameObject.GetComponent<ScrollRect>();

            // Calculate the velocity.
            inertiaSpeed = (lastPos - secondLastPos) + wrapCount;
            // Gives velocity in normalized units per second. For example, a move from 0.95 to 1.02
            // wraps to 0.02 with wrapCount 1, so 0.02 - 0.95 + 1 = 0.07; at a frame time of 0.02
            // that is 3.5 per second.
            inertiaSpeed = inertiaSpeed / Time.deltaTime;

            if (sliding)
            {
                // Check threshold, stop sliding if considered slow enough.
                if (inertiaSpeed.magnitude < inertiaStopThreshold)
                {
                    sliding = false;
                    if (snap)
                    {
                        SnapToClosest();
                    }
                }
                else
                {
                    // Update with damping
                    float inertiaMagnitude = inertiaSpeed.magnitude - Time.deltaTime * inertialDamping * inertialDamping;
                    if (inertiaMagnitude < 0.0f)
                    {
                        inertiaMagnitude = 0.0f;
                    }

                    // Damp the inertia speed.
                    inertiaSpeed = inertiaSpeed.normalized * inertiaMagnitude;

                    // Set the position
                    scroller.normalizedPosition += (inertiaSpeed * Time.deltaTime);
                }
            }
            else if (movingToPosition)
            {
                // Nice and smooth, natural but not over-rulling.
                float step = snapSpeed * (1.1f - currentProgress);
                step *= Time.deltaTime;
                currentProgress += step;
                if (currentProgress > 1.0f)
                {
                    currentProgress = 1.0f;
                }

                contentRectTransform.anchoredPosition = startingPosition + currentProgress * (targetPosition - startingPosition);
                // Exact equality holds because the clamp above sets exactly 1.0.
                if (currentProgress == 1.0f)
                {
                    movingToPosition = false;
                    targetMarker.marked = true;
                }
            }

            //cycle
            if (horizontalWrap || verticalWrap)
            {
                if (horizontalWrap)
                {
                    wrapCount.x = 0.0f;
                    if (scroller.horizontalNormalizedPosition < 0.0f)
                    {
                        // Truncation goes toward zero, hence the extra -1: -0.3 gives wrapCount -1
                        // and becomes 0.7, and -1.2 gives -2 and becomes 0.8.
                        wrapCount.x = -1 + (int)scroller.horizontalNormalizedPosition;
                    }
                    if (scroller.horizontalNormalizedPosition >= 1.0f)
                    {
                        // 1.3 truncates to 1 and becomes 0.3.
                        wrapCount.x = (int)scroller.horizontalNormalizedPosition;
                    }
                }
                if (verticalWrap)
                {
                    wrapCount.y = 0.0f;
                    if (scroller.verticalNormalizedPosition < 0.0f)
                    {
                        wrapCount.y = -1 + (int)scroller.verticalNormalizedPosition;
                    }
                    if (scroller.verticalNormalizedPosition >= 1.0f)
                    {
                        wrapCount.y = (int)scroller.verticalNormalizedPosition;
                    }
                }

                // Subtracting whole units keeps the normalized position between 0 and 1.
                scroller.normalizedPosition = scroller.normalizedPosition - wrapCount;
            }

            // The old position stays as it was before this frame's wrap; the next velocity
            // calculation adds the wrap back.
            secondLastPos = lastPos;
            lastPos = scroller.normalizedPosition;
        }

        /// <summary>
        /// "Closest" is measured by world distance between this object's position and each button's
        /// position.
        /// </summary>
        public void SnapToClosest()
        {
            // Don't do anything if we have no children
            Button[] buttons = contentRectTransform.GetComponentsInChildren<Button>();
            if (buttons.Length > 0)
            {
                Button button = findClosestButton(buttons);
                CenterButtonOnRect(button);
            }
        }

        public void CenterOnButton()
        {
            Button[] buttons = contentRectTransform.GetComponentsInChildren<Button>();
            Button button = null;
            // Picks the first marked button in hierarchy order; if no button is marked, nothing
            // moves.
            for (int i = 0; button == null && i < buttons.Length; i++)
            {
                CarouselMarker marker = buttons[i].GetComponent<CarouselMarker>();
                if (marker.marked)
                {
                    button = buttons[i];
                }
            }
            if (button != null)
            {
                CenterButtonOnRect(button);
            }
        }

        Button findClosestButton(Button[] buttons)
        {
            RectTransform buttonRectTransform;
            RectTransform scrollerRectTransform = this.gameObject.GetComponent<RectTransform>();

            // Seeds the search with the first button and its distance, scaled if that button is
            // marked.
            Button targetButton = buttons[0];
            buttonRectTransform = targetButton.GetComponent<RectTransform>();
            Vector3 shortestMotion = scrollerRectTransform.position - buttonRectTransform.position;
            float shortestMotionLength = shortestMotion.magnitude;

            // Do the sticky factor trick
            CarouselMarker marker = targetButton.GetComponent<CarouselMarker>();
            if (marker.marked)
            {
                shortestMotionLength /= stickyFactor;

                // Take the next button to avoid sticking on a single button in nonStick mode
                if (nonStick && buttons.Length > 2)
                {
                    // The candidate switches to the second button while keeping the first button's
                    // distance, so the second wins unless a nearer unmarked button is found.
                    targetButton = buttons[1];
                }
            }

            foreach (Button button in buttons)
            {
                buttonRectTransform = button.GetComponent<RectTransform>();
                Vector3 motion = scrollerRectTransform.position - buttonRectTransform.position;
                float motionLength = motion.magnitude;

                // Take away sticky for markers
                CarouselMarker checkerMarker = button.GetComponent<CarouselMarker>();
                if (checkerMarker.marked)
                {
                    motionLength /= stickyFactor;
                }

                if (motionLength < shortestMotionLength)
                {
                    // In nonStick mode a marked button never replaces the current choice.
                    if (!nonStick || !checkerMarker.marked)
                    {
                        shortestMotion = motion;
                        shortestMotionLength = motionLength;
                        targetButton = button;
                    }
                }
            }

            return targetButton;
        }

        void CenterButtonOnRect(Button button)
        {
            RectTransform buttonRectTransform = button.GetComponent<RectTransform>();
            RectTransform scrollerRectTransform = this.gameObject.GetComponent<RectTransform>();
            ScrollRect scroller = this.gameObject.GetComponent<ScrollRect>();

            Vector3 targetMotion = scrollerRectTransform.position - buttonRectTransform.position;
            // Converts the world offset into the content's local space so it can be added to
            // anchoredPosition. Axes the ScrollRect can't scroll keep their coordinate.
            targetMotion = contentRectTransform.InverseTransformVector(targetMotion);
            Vector2 contentStartPosition = contentRectTransform.anchoredPosition;

            targetPosition.Set(!scroller.horizontal ? contentStartPosition.x : contentStartPosition.x + targetMotion[0],
                                !scroller.vertical ? contentStartPosition.y : contentStartPosition.y + targetMotion[1]
                            );
            startingPosition.Set(contentStartPosition.x, contentStartPosition.y);

            movingToPosition = true;
            currentProgress = 0.0f;
            targetMarker = button.GetComponent<CarouselMarker>();
        }

        public void AddImpulse(Vector2 impulse)
        {
            if (inertia)
            {
                inertiaSpeed += impulse;
                // Back-computes the previous position so that the next LateUpdate measures exactly
                // the boosted speed; this assumes a similar frame time.
                secondLastPos = lastPos + wrapCount - inertiaSpeed * Time.deltaTime;
                sliding = true;
            }
        }

        public void Stop()
        {
            // Ends only the coast; a snap already in progress continues.
            sliding = false;
        }
    }
}
