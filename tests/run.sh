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

# Signs in through the sign-in stand-in $1 with user data $2, posts $3 to the page and prints
# each of the fields named after it as name=value.
fields() {
    local jar page field
    jar=$(mktemp)
    curl -s -o /dev/null -c "$jar" --data-urlencode "UserData=$2" "$url/$1"
    page=$(curl -s -b "$jar" -d "$3" "$url/add-token.aspx")
    rm -f "$jar"
    for field in "${@:4}"; do
        echo "$field=$(grep -o "id=\"[^\"]*_$field\"[^>]*" <<< "$page" | sed -n 's/.* value="\([^"]*\)".*/\1/p')"
    done
}

check "executive signed in: ids and executive fields" \
    "$(printf '%s\n' hdfworkItem_id=42 hdfexecutivecustomer_id=5 hdfAppMode=1 hdfUserName=ann hdfExecutive_id=7 TokenRights=RW)" \
    "$(fields ExecutiveLogin.aspx 'AppMode=1&ExecutiveUserName=ann&ExecutiveUserID=7&TokenRights=RW' \
        'hdfworkItem_id=42&hdfexecutivecustomer_id=5' \
        hdfworkItem_id hdfexecutivecustomer_id hdfAppMode hdfUserName hdfExecutive_id TokenRights)"
check "customer signed in: ids and customer fields" \
    "$(printf '%s\n' hdfworkItem_id=0 hdfexecutivecustomer_id=8 hdfAppMode=2 hdfUserId=11 hdfGUID=9f2c-41 \
        hdfCustomer_ID=3 'hdfCustomer_Name=Acme Ltd' hdfUserName=bob)" \
    "$(fields Login.aspx 'AppMode=2&UserID=11&GUID=9f2c-41&Customer_ID=3&Customer_Name=Acme%20Ltd&UserName=bob' \
        'hdfworkItem_id=&hdfexecutivecustomer_id=8' \
        hdfworkItem_id hdfexecutivecustomer_id hdfAppMode hdfUserId hdfGUID hdfCustomer_ID hdfCustomer_Name hdfUserName)"

echo "$passed passed, $failed failed"
[ "$failed" == 0 ]
