// Until their own files come into the build (see the Compile Remove list), these roots stand here with only
// what __GameNetManager's heartbeat reads of them. Delete each one when its file is built, and point the
// heartbeat at the members that file has.
