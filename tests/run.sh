#!/usr/bin/env bash
# Serves site/ with its own Mono server and nginx ($MONO_SERVER and $NGINX_SERVER, set by `make test`)
# and checks the add-token page through curl.
url=http://127.0.0.1:8080
passed=0
failed=0

$MONO_SERVER & mono_pid=$!
$NGINX_SERVER & nginx_pid=$!
trap 'kill $nginx_pid $mono_pid' EXIT

# The first request compiles the page.
for i in $(seq 120); do
    curl -sf -o /dev/null "$url/add-token.aspx" && break
    sleep 1
done

check() {
    if [ "$2" == "$3" ]; then
        passed=$((passed + 1))
        echo "ok: $1"
    else
        failed=$((failed + 1))
        printf 'FAIL: %s\n  expected: %s\n  got:      %s\n' "$1" "$2" "$3"
    fi
}

# Posts $1 to the page and prints the status and where it redirects.
redirect() {
    curl -s -o /dev/null -w '%{http_code} %{redirect_url}' -d "$1" "$url/add-token.aspx"
}

check "not signed in, both ids posted: executive sign-in" \
    "302 $url/ExecutiveLogin.aspx" "$(redirect 'hdfworkItem_id=42&hdfexecutivecustomer_id=5')"
check "not signed in, customer id empty: sign-in" \
    "302 $url/Login.aspx" "$(redirect 'hdfworkItem_id=42&hdfexecutivecustomer_id=')"

echo "$passed passed, $failed failed"
[ "$failed" == 0 ]
