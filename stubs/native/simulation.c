/* Stand-in for the game's simulation module: one zeroed block that holds every offset the mod
   reads or writes, measured from the module's base address, and the chain of collected control
   props that the mod walks, kept by the game's part through the two functions below. */
#include <stdint.h>

#define FIRST_COLLECTED_PROP 0x1710F8
#define LAST_COLLECTED_PROP 0x171100
#define CONTROL_PROPS 0x19B010
#define CONTROL_PROP_SIZE 0xBD0
#define NEXT_COLLECTED 0xA30

/* The module's base address: its ELF header, at the start of its first mapping. */
extern char __ehdr_start[] __attribute__((visibility("hidden")));

/* Starts in .bss a few pages after the base and reaches past the end of the data segment
   (0x7A000 + 0xCDAE2F), the furthest offset used; the records of control indices up to 4065 lie
   inside it. */
__attribute__((used)) static char block[0x7A000 + 0xCDAE2F];

static char **at(long offset) { return (char **)(__ehdr_start + offset); }
static char *record(uint16_t idx) { return __ehdr_start + CONTROL_PROPS + idx * CONTROL_PROP_SIZE; }

/* Appends the control prop to the chain, which runs from the first collected to the last and
   ends at a null pointer; each record starts with its index. A prop is collected once. */
void stub_collect_prop(uint16_t idx) {
  char *rec = record(idx), *last = *at(LAST_COLLECTED_PROP);
  if (*(uint16_t *)rec) { return; }
  *(uint16_t *)rec = idx;
  *(last ? (char **)(last + NEXT_COLLECTED) : at(FIRST_COLLECTED_PROP)) = rec;
  *at(LAST_COLLECTED_PROP) = rec;
}

/* Empties the chain, as at the start of a level. */
void stub_reset_props(void) {
  char *rec = *at(FIRST_COLLECTED_PROP), *next;
  for (; rec; rec = next) {
    next = *(char **)(rec + NEXT_COLLECTED);
    *(uint16_t *)rec = 0;
    *(char **)(rec + NEXT_COLLECTED) = 0;
  }
  *at(FIRST_COLLECTED_PROP) = *at(LAST_COLLECTED_PROP) = 0;
}
